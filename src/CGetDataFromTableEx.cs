/*
 * Drives one row of a reward offer list, shown only when prompt is "table". The row's tableidx
 * picks either an ad-table row or, past the end of the ad table, a CPI-table row. OnEnable fills
 * the description, reward amount, reward icon, row icon and click handler from AD_CPI_CDN. Update
 * then polls every frame to keep the button's state and countdown text current. Set tableidx
 * before the object is enabled, because OnEnable reads it only at that moment.
 */
using UnityEngine ;
using UnityEngine.UI ;
using JsonFx.Json;
using GoogleMobileAds.Api;
using System ;

public class CGetDataFromTableEx : MonoBehaviour {
	
	/// <summary>
	/// Any value other than "table" makes Update and OnEnable do nothing. It must not be null,
	/// since Equals is called on it.
	/// </summary>
	public string prompt ;

	private int idx = -1 ;

	private string n = string.Empty ;

	/// <summary>
	/// This one index spans both tables. Values below the ad row count index ADTableFile rows;
	/// higher values index CPI rows after subtracting that count. With 3 ad rows, 4 maps to CPI row
	/// 1.
	/// </summary>
	public int tableidx = -1;
		
	/// <summary>
	/// OnEnable reads the index only when it runs. A value set after enabling shows up in Update
	/// but not in the labels or the click handler until the next enable.
	/// </summary>
	public void setTableIdx(int i) {
		tableidx = i;
	}
		
	void Update () {
		if (prompt.Equals ("table")) {
			// The same ad/CPI split as in OnEnable, repeated every frame.
			if(tableidx < AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length)
			{
				if(AD_CPI_CDN.Instance.getAdvertiser(tableidx).Equals("admob"))
				{
					transform.FindChild("Button").GetComponent<Button>().interactable = AD_CPI_CDN.Instance.admobcheckTimer();
					// While the admob timer check is false, the reward label is hidden and
					// replaced by the countdown text from outputadmobTime.
					if(!AD_CPI_CDN.Instance.admobcheckTimer())
					{
						transform.FindChild ("Label/ButtonText").gameObject.SetActive(false);
						transform.FindChild ("Label/TimeText").gameObject.SetActive(true);
						transform.FindChild ("Label/TimeText").GetComponent<Text>().text = AD_CPI_CDN.Instance.outputadmobTime();
					}
					else
					{
						transform.FindChild ("Label/ButtonText").gameObject.SetActive(true);
						transform.FindChild ("Label/TimeText").gameObject.SetActive(false);
					}
				}
				else
				{
					transform.FindChild("Button").GetComponent<Button>().interactable = AD_CPI_CDN.Instance.isUnityAdsReady();
					// The button needs a ready ad and a finished cooldown.
					transform.FindChild("Button").GetComponent<Button>().interactable &= AD_CPI_CDN.Instance.unityadscheckTimer();
					// This mirrors the admob branch, using the Unity Ads timer and its countdown
					// text.
					if(!AD_CPI_CDN.Instance.unityadscheckTimer())
					{
						transform.FindChild ("Label/ButtonText").gameObject.SetActive(false);
						transform.FindChild ("Label/TimeText").gameObject.SetActive(true);
						transform.FindChild ("Label/TimeText").GetComponent<Text>().text = AD_CPI_CDN.Instance.outputunityadsTime();
					}
					else
					{
						transform.FindChild ("Label/ButtonText").gameObject.SetActive(true);
						transform.FindChild ("Label/TimeText").gameObject.SetActive(false);
					}
				}
			}
			else
			{
				// For CPI rows, the button is disabled once checkPackageInstalled reports the
				// offered package.
				transform.FindChild("Button").GetComponent<Button>().interactable = 
					!AD_CPI_CDN.Instance.checkPackageInstalled(AD_CPI_CDN.Instance.getPackage(tableidx-AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length));
				// Once the reward check passes for this package, the row removes itself from the
				// list.
				if(AD_CPI_CDN.Instance.checkRewardPackageInstalled(AD_CPI_CDN.Instance.getPackage(tableidx-AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length)))
				{
					Destroy(gameObject);
				}
			}
		}
	}
	void OnEnable()
	{
		if (prompt.Equals ("table")) {
			// Listeners from an earlier enable go, so one click calls the offer once.
			transform.FindChild ("Button").GetComponent<Button> ().onClick.RemoveAllListeners ();
			if (tableidx < AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length) {
				transform.FindChild ("Label/DesText").GetComponent<Text> ().text 		= AD_CPI_CDN.Instance.getAdvertiserDscription (CTransLateSystemManager.Instance.laniso,tableidx);
				transform.FindChild ("Label/ButtonText").GetComponent<Text> ().text 	= AD_CPI_CDN.Instance.getAdvertiserReard (tableidx).ToString ();

				// A rewardtype of 2 swaps the coin icon for the diamond, and 3 swaps it for the
				// ticket. Any other value leaves the icons as the prefab has them.
				if(AD_CPI_CDN.Instance.ADTableFile.Table.Rows[tableidx].rewardtype==2)
				{
					transform.FindChild ("Label/ButtonText/Coin").gameObject.SetActive(false);
					transform.FindChild ("Label/ButtonText/Dia").gameObject.SetActive(true);
				}
				else if(AD_CPI_CDN.Instance.ADTableFile.Table.Rows[tableidx].rewardtype==3)
				{
					transform.FindChild ("Label/ButtonText/Coin").gameObject.SetActive(false);
					transform.FindChild ("Label/ButtonText/Ticket").gameObject.SetActive(true);
				}

				Button b = transform.FindChild ("Button").GetComponent<Button> ();

				if (AD_CPI_CDN.Instance.getAdvertiser (tableidx).Equals ("admob")) {
					// Admob rows route the click through showAds.
					b.onClick.AddListener (() => {
						showAds();
					});
				}
				else {
					transform.FindChild ("Button").GetComponent<Button> ().onClick.AddListener (() => {
						// Every other advertiser value hands the row index to showUnityAds.
						AD_CPI_CDN.Instance.showUnityAds (tableidx);
					});
				}
					
				transform.FindChild ("Icon").GetComponent<Image> ().sprite = 
					Resources.Load<Sprite> (AD_CPI_CDN.Instance.getAdvertiserIcon (tableidx));

			} else {
				// Subtracting the ad row count turns tableidx into a CPI row index. Every CPI
				// lookup below repeats that subtraction.
				transform.FindChild ("Label/DesText").GetComponent<Text> ().text 		= AD_CPI_CDN.Instance.getCPIDscription (CTransLateSystemManager.Instance.laniso,tableidx - AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length);
				transform.FindChild ("Label/ButtonText").GetComponent<Text> ().text 	= AD_CPI_CDN.Instance.getCPIReward (tableidx - AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length).ToString ();
				transform.FindChild ("Button").GetComponent<Button> ().onClick.AddListener (() => {
					// The click passes this row's package to Call.
					AD_CPI_CDN.Instance.Call (AD_CPI_CDN.Instance.getPackage (tableidx - AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length));
				});
				transform.FindChild ("Icon").GetComponent<Image> ().sprite = 
					Resources.Load<Sprite> (AD_CPI_CDN.Instance.getCPIIcon (tableidx - AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length));
				if(AD_CPI_CDN.Instance.CPITableFile.Table.Rows[tableidx-AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length].rewardtype==2)
				{
					transform.FindChild ("Label/ButtonText/Coin").gameObject.SetActive(false);
					transform.FindChild ("Label/ButtonText/Dia").gameObject.SetActive(true);
				}
				else if(AD_CPI_CDN.Instance.CPITableFile.Table.Rows[tableidx-AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length].rewardtype==3)
				{
					transform.FindChild ("Label/ButtonText/Coin").gameObject.SetActive(false);
					transform.FindChild ("Label/ButtonText/Ticket").gameObject.SetActive(true);
				}
				// The same removal as in Update, checked once at enable time.
				if(AD_CPI_CDN.Instance.checkRewardPackageInstalled(AD_CPI_CDN.Instance.getPackage(tableidx-AD_CPI_CDN.Instance.ADTableFile.Table.Rows.Length)))
				{
					Destroy(gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Click handler for admob rows: shows this row's AdMob rewarded video, which AD_CPI_CDN rewards.
	/// </summary>
	public void showAds()
	{
		// The row index is recorded with AD_CPI_CDN before the ad is requested.
		AD_CPI_CDN.Instance.setTableNumber(tableidx);
		RewardBasedVideoAd ad = RewardBasedVideoAd.Instance;
		// Removing the handler before adding it leaves exactly one subscription from this path,
		// however many times the button is clicked.
		ad.OnAdRewarded -= AD_CPI_CDN.Instance.OnAdmobRewarded;
		ad.OnAdRewarded += AD_CPI_CDN.Instance.OnAdmobRewarded;
		// The ad unit ID comes from this row, and Show is called right after the load request.
		ad.LoadAd(new AdRequest.Builder().Build(), AD_CPI_CDN.Instance.getAdvertiserID(tableidx));
		ad.Show();
	}
}
