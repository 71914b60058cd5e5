/// <summary>
/// Plain data record for one mail entry: its id, sender id and name.
/// </summary>
public class MailMessage {
	public long id;
	public string fromPlayerId;
	public string name;
}
