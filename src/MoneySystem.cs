/*
 * Keeps the player's money in a static total saved in PlayerPrefs; static copies of the two labels
 * let the static MoneyAddRemove update them.
 */
using UnityEngine;
using UnityEngine.UI;
public class MoneySystem: MonoBehaviour {
	public static int MainMoney;
	public Text MainMoneyT1;
	public Text MainMoneyT2;
	public static Text MainMoneyTS1;
	public static Text MainMoneyTS2;

	private void Start(){
		MainMoney = PlayerPrefs.GetInt ("MainMoney");

		MainMoneyT1.text = "$" + MainMoney.ToString ();
		MainMoneyTS1 = MainMoneyT1;
		MainMoneyT2.text = "$" + MainMoney.ToString ();
		MainMoneyTS2 = MainMoneyT2;


	}

	public static void MoneyAddRemove(int Amount){
		// The saved value is reread first, so it is the base for the change.
		MainMoney = PlayerPrefs.GetInt ("MainMoney");
		MainMoney += Amount;
		PlayerPrefs.SetInt ("MainMoney",MainMoney);
		if (Application.loadedLevel == 0) {
			MainMoneyTS1.text = "$" + MainMoney.ToString ();
			MainMoneyTS2.text = "$" + MainMoney.ToString ();

		}
	}
}
