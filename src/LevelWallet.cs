using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tracks the player's money and purchased cars, and shows or hides the purchase button and the
/// insufficient-money message for the car picked in the garage.
/// </summary>
public class LevelWallet : MonoBehaviour
{
	public nextButton nB;
	public GameObject PurchaseButton;
	public Text MoneyText;
	public int add;
	public int i;
	public Image Insufficient;
	public Text insufficientt;
	public Text OK;
	public GameObject button;
	public Text ErrorHeader;
	public int Money=7000;
	public int cartNo=1;
	public int price=200;
	public int [] activates = new int[14];	
	
	public bool	check= true;
	
	public bool flag=true;
	
	// Use this for initialization
	void Start ()
	{
		Money = PlayerPrefs.GetInt("Moneys", Money);
		add = PlayerPrefs.GetInt("Adn");
		// Purchased car numbers, restored as saved or as 14 entries of 0; "Adn" holds the next free
		// slot to write into.
		activates = PlayerPrefsX.GetIntArray("Purchasedsss",0,14);
		Insufficient.enabled = false;
		button.SetActive(false);
		insufficientt.enabled = false;
		OK.enabled = false;
		ErrorHeader.enabled = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		MoneyText.text = Money.ToString();
		PlayerPrefs.SetInt ("Moneys", Money);
		// Runs one scan per request: check is set true by a purchase, by opening the garage or by
		// a car switch, and cleared after the scan.
		if (check) {
			for (i = 0; i<activates.Length; i++) {
				if (activates [i] == nB.currentcar) {
					PurchaseButton.SetActive (false);
					nB.select.SetActive (true);
					flag = false;
					check = false;		
					break;
				} 
				else if (i == 13) {
					flag=true;
					check=false;
					}
			}
		}
			
		// While flag stays true, the purchase button is forced on every frame until a scan finds
		// the car owned.
		if(flag)
		{
			check = false;
			PurchaseButton.SetActive (true);
			nB.select.SetActive (false);
		}
	}
	
	public void purchasef ()
	{
		// The balance may reach zero exactly; a price of 200 with 7000 money allows 35 purchases.
		if (Money >= price) {
		cartNo = cartNo + 1;
		PlayerPrefs.SetInt ("cart", cartNo);
		check = true;
		// Writes at slot "add", and the array grows by one slot once its 14 entries are full.
		if (add >= activates.Length) System.Array.Resize (ref activates, add + 1);
		activates[add]= nB.currentcar;
		add = add+1;
		PlayerPrefs.SetInt("Adn",add);
				
		for(int n=0;n<activates.Length;n++)
		{
		PlayerPrefsX.SetIntArray("Purchasedsss", activates);
		}
	

			Money = Money - price;
			PlayerPrefs.SetInt ("Moneys", Money);
		} else {
			Insufficient.enabled = true;
			button.SetActive(true);
			OK.enabled = true;
			insufficientt.enabled = true;
			ErrorHeader.enabled = true;
			
		}



	}

	public void Ok ()
	{
		Insufficient.enabled = false;
		button.SetActive(false);
		insufficientt.enabled = false;
		OK.enabled = false;
		ErrorHeader.enabled = false;
	}
}
