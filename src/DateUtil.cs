using System;

public class DateUtil
{
	
	//将服务器毫秒时间转换为c#datetime对象 
	public static DateTime ConvertServerTimeToDateTime(long milliseconds){
		DateTime startTime = new DateTime(1970,1,1);
		long startTick = startTime.Ticks;
		// Converts epoch milliseconds to ticks (1 ms = 10000 ticks) and adds 8 hours for UTC+8;
		// e.g. 0 gives 1970-01-01 08:00.
		long ServerTimeTick = startTick + (milliseconds + 8* 60*60*1000)*10000;
		return new DateTime(ServerTimeTick);
	}
	


	public static bool isSameWeek(DateTime a, DateTime b){
		TimeSpan c;
		if (a > b) {
			c = a.Date - b.Date;
		} else {
			c = b.Date - a.Date;
		}
		double days = c.TotalDays;
		// The week starts on Sunday: dates count as the same week only if their days are under 7
		// apart and no further apart than the later one's weekday number.
		int weekdays = Convert.ToInt32((a > b ? a : b).DayOfWeek);
		if(days>=7 || days>weekdays){
			return false;
		}
		return true;
	}
	
	
	
}
