/*
 * Pay does nothing here. Only the shared callbacks inherited from BasePlatformPay apply.
 */
using UnityEngine;

public class IOSPlatformPay : BasePlatformPay {

	public override void Pay (Goods goods) {

	}

}
