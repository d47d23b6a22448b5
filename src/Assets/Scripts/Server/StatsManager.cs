/*
 * Keeps a single stats object alive across scene loads: the first instance to wake sets the static
 * flag and survives, and any later instance destroys itself.
 */
using UnityEngine;
using System.Net.Sockets;
using System.Security.Cryptography;

[AddComponentMenu("Game/Network/Stats Manager")]
public class StatsManager : Singleton<StatsManager>{
	private const string URL = "http://203.0.113.10/save_info.php";
	private static bool started = false;
	
	void Awake () {
		if (!started) {
			started = true;
        	DontDestroyOnLoad(gameObject);
		}else {			
			Destroy(gameObject);
			return;
		}		
	}
	
	public void SendPurchase(string product, int silver, int gold) {
	}
	
	public void SendPayments(string product, int amount, bool is_gold) {
	}
	
	public void SendNewLevel () {
	}
}
