/*
 * Loads a spreadsheet of ad-network rows and install-offer (CPI) rows at start-up and pays the
 * player gold, dia or tickets when a rewarded ad finishes or an offered app turns out to be
 * installed. Load fills ADTableFile and CPITableFile plus two description dictionaries, and every
 * later getter reads from those arrays by row index or by package name. Ad rewards go through the
 * shared tablenumber and two cooldown timers that FixedUpdate counts down. Install offers move a
 * package from the pending list packagename to installedpackage, driven by calls into the Android
 * class and the string results passed back to the public check methods.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using GDataDB;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using SOLRADEX;

public class AD_CPI_CDN : MonoBehaviour
{
    /// <summary>
    /// Cache for the Instance getter, filled lazily on the first lookup.
    /// </summary>
    static AD_CPI_CDN _instance = null;

    public string spreadsheet = "myspreadsheet";
    public string worksheet = "adcpi";

    public string AccessToken = string.Empty;
    public string RefreshToken = string.Empty;

    public string IconURL = string.Empty;

    public ADTableFile ADTableFile;
    public CPITableFile CPITableFile;

    /// <summary>
    /// Packages the player was sent to install that are not yet confirmed; checkPackage keeps
    /// polling while this list has entries.
    /// </summary>
    List<string> packagename = new List<string>();
    /// <summary>
    /// Packages confirmed as installed; checkPackageInstalled and checkRewardPackageInstalled
    /// answer from this list.
    /// </summary>
    public List<string> installedpackage = new List<string>();

    /// <summary>
    /// Seconds left before AdMob counts as ready again; anything at or below zero is ready, and the
    /// starting value of 0 means ready at launch.
    /// </summary>
    float admobtimer = 0.0f;
    float unityadstimer = 0.0f;

    /// <summary>
    /// One ShowOptions shared by every Unity Ads show; its result callback is only set once Load
    /// has met a "unityad" row.
    /// </summary>
    ShowOptions _ShowOpt = new ShowOptions();

    /// <summary>
    /// Row index into ADTableFile that the reward callbacks read; whoever shows an ad must set it
    /// first.
    /// </summary>
    int tablenumber = 0;

    /// <summary>
    /// Keyed "language-rowIndex", for example "ko-0" or "en-3"; filled by addADDscription for each
    /// ad row.
    /// </summary>
    Dictionary<string, string> addescription = new Dictionary<string, string>();
    Dictionary<string, string> cpidescription = new Dictionary<string, string>();

    private void Awake()
    {
        // Runs before the duplicate check, so the surviving object also outlives scene loads.
        DontDestroyOnLoad(this.gameObject);

        // The count includes this object, so a second copy loaded later sees 2 and destroys
        // itself, while the first copy sees only itself.
        if (FindObjectsOfType<AD_CPI_CDN>().Length > 1)
        {
            Destroy(this.gameObject);
        }

        // The Java class is only created on Android; on other platforms activity stays null until
        // a method that lazily creates it runs.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (activity == null)
            {
                activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
            }
        }

    }

    private IEnumerator Start()
    {
        // Empty arrays let every getter return its default ("" / 0 / -1) instead of failing before
        // Load has filled the tables.
        ADTableFile.Table.Rows = new ADContent[0];
        CPITableFile.Table.Rows = new CPIContent[0];

        // The runtime package must be known before Load so that this game's own row is left out of
        // the CPI offers.
        if (Application.platform == RuntimePlatform.Android)
        {
            getRuntimePackage();
            // The name comes back by message on a later frame; Load needs it to skip this game.
            yield return null;
        }
        Load();
    }
    //
    //패키지 처리
    //

    string installpackage = string.Empty;
    /// <summary>
    /// This game's own package name, stored by getRuntimePackageName; Load compares each CPI row
    /// against it.
    /// </summary>
    public string runtimepackage = string.Empty;

    /// <summary>
    /// Asks the Android class for the running package name; the answer is not returned here but
    /// arrives later through getRuntimePackageName.
    /// </summary>
    public void getRuntimePackage()
    {
        if (activity == null)
        {
            activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
        }
        activity.CallStatic("getName", string.Empty);
    }


    //
    //스프레드시트 데이터 처리
    //
    public void Load()
    {
        DatabaseClient dbClient = new DatabaseClient(RefreshToken, AccessToken);
        string error = string.Empty;

        // Any error text is written into error, but it is not read afterwards.
        IDatabase database = dbClient.GetDatabase(spreadsheet, ref error);

        // If the worksheet does not exist, an empty one is created, so Load then finds no rows and
        // both tables stay empty.
        ITable<adcpiData> myTable = database.GetTable<adcpiData>(worksheet) ??
                                       database.CreateTable<adcpiData>(worksheet);

        List<ADContent> adlist = new List<ADContent>();
        List<CPIContent> cpilist = new List<CPIContent>();

        IList<IRow<adcpiData>> rows = myTable.FindAll();

        // Rows keep their sheet order inside each table. For sheet rows admob, com.a.b, unityad,
        // the ad table gets index 0 = admob and 1 = unityad, and the CPI table gets index 0 =
        // com.a.b.
        foreach (IRow<adcpiData> row in rows)
        {
            // The Ads column doubles as a type tag: these two exact values mark ad-network rows,
            // and any other value is taken as the package name of an install offer.
            if (row.Element.Ads.Equals("admob") || row.Element.Ads.Equals("unityad"))
            {
                ADContent ad = new ADContent();
                ad.ads = row.Element.Ads;
                ad.icon = row.Element.Icon;
                ad.idx = row.Element.Idx;
                ad.reward = row.Element.Reward;
                ad.rewardtype = row.Element.Rewardtype;
                ad.time = row.Element.Time;
                ad.cs = row.Element.Cs;
                ad.ct = row.Element.Ct;
                ad.de = row.Element.De;
                ad.en = row.Element.En;
                ad.es = row.Element.Es;
                ad.fr = row.Element.Fr;
                ad.hi = row.Element.Hi;
                ad.id = row.Element.Id;
                ad.it = row.Element.It;
                ad.ja = row.Element.Ja;
                ad.ko = row.Element.Ko;
                ad.pt = row.Element.Pt;
                ad.ru = row.Element.Ru;
                ad.th = row.Element.Th;
                ad.tr = row.Element.Tr;
                ad.vi = row.Element.Vi;

                // Idx of a unityad row is passed on as the Unity Ads id, and initialising here
                // also hooks up the result callback on _ShowOpt.
                if (row.Element.Ads.Equals("unityad"))
                {
                    setUnityAds(row.Element.Idx, false); 
                }
                

                adlist.Add(ad);
            }
            else
            {
                // Skips the row for this game itself, using the name fetched in Start.
                if (runtimepackage.Equals(row.Element.Ads)) continue;

                CPIContent cpi = new CPIContent();
                cpi.package = row.Element.Ads;

                // Asks the Android side whether the offered package is already on the device.
                if (Application.platform == RuntimePlatform.Android)
                {
                    activity.CallStatic("checkInitPackage", cpi.package);
                }

                cpi.icon = row.Element.Icon;
                cpi.reward = row.Element.Reward;
                cpi.rewardtype = row.Element.Rewardtype;
                //다국어
                cpi.cs = row.Element.Cs;
                cpi.ct = row.Element.Ct;
                cpi.de = row.Element.De;
                cpi.en = row.Element.En;
                cpi.es = row.Element.Es;
                cpi.fr = row.Element.Fr;
                cpi.hi = row.Element.Hi;
                cpi.id = row.Element.Id;
                cpi.it = row.Element.It;
                cpi.ja = row.Element.Ja;
                cpi.ko = row.Element.Ko;
                cpi.pt = row.Element.Pt;
                cpi.ru = row.Element.Ru;
                cpi.th = row.Element.Th;
                cpi.tr = row.Element.Tr;
                cpi.vi = row.Element.Vi;
                cpilist.Add(cpi);

            }
        }

        // The tables are rebuilt at their final size from the temporary lists, so each index here
        // matches the list index.
        ADTableFile.Table.Rows = new ADContent[adlist.Count];
        CPITableFile.Table.Rows = new CPIContent[cpilist.Count];

        // Copies each ad entry field by field into the rebuilt array, then registers its 16
        // language strings under the same index.
        for(int i = 0; i < ADTableFile.Table.Rows.Length; i++)
        {
            ADTableFile.Table.Rows[i].ads = adlist[i].ads;
            ADTableFile.Table.Rows[i].icon = adlist[i].icon;
            ADTableFile.Table.Rows[i].idx = adlist[i].idx;
            ADTableFile.Table.Rows[i].reward = adlist[i].reward;
            ADTableFile.Table.Rows[i].rewardtype = adlist[i].rewardtype;
            ADTableFile.Table.Rows[i].time = adlist[i].time;
            ADTableFile.Table.Rows[i].cs = adlist[i].cs;
            ADTableFile.Table.Rows[i].ct = adlist[i].ct;
            ADTableFile.Table.Rows[i].de = adlist[i].de;
            ADTableFile.Table.Rows[i].en = adlist[i].en;
            ADTableFile.Table.Rows[i].es = adlist[i].es;
            ADTableFile.Table.Rows[i].fr = adlist[i].fr;
            ADTableFile.Table.Rows[i].hi = adlist[i].hi;
            ADTableFile.Table.Rows[i].id = adlist[i].id;
            ADTableFile.Table.Rows[i].it = adlist[i].it;
            ADTableFile.Table.Rows[i].ja = adlist[i].ja;
            ADTableFile.Table.Rows[i].ko = adlist[i].ko;
            ADTableFile.Table.Rows[i].pt = adlist[i].pt;
            ADTableFile.Table.Rows[i].ru = adlist[i].ru;
            ADTableFile.Table.Rows[i].th = adlist[i].th;
            ADTableFile.Table.Rows[i].tr = adlist[i].tr;
            ADTableFile.Table.Rows[i].vi = adlist[i].vi;
            addADDscription(i);
        }

        for (int i = 0; i < CPITableFile.Table.Rows.Length; i++)
        {
            CPITableFile.Table.Rows[i].package = cpilist[i].package;
            CPITableFile.Table.Rows[i].icon = cpilist[i].icon;
            CPITableFile.Table.Rows[i].reward = cpilist[i].reward;
            CPITableFile.Table.Rows[i].rewardtype = cpilist[i].rewardtype;
            CPITableFile.Table.Rows[i].cs = cpilist[i].cs;
            CPITableFile.Table.Rows[i].ct = cpilist[i].ct;
            CPITableFile.Table.Rows[i].de = cpilist[i].de;
            CPITableFile.Table.Rows[i].en = cpilist[i].en;
            CPITableFile.Table.Rows[i].es = cpilist[i].es;
            CPITableFile.Table.Rows[i].fr = cpilist[i].fr;
            CPITableFile.Table.Rows[i].hi = cpilist[i].hi;
            CPITableFile.Table.Rows[i].id = cpilist[i].id;
            CPITableFile.Table.Rows[i].it = cpilist[i].it;
            CPITableFile.Table.Rows[i].ja = cpilist[i].ja;
            CPITableFile.Table.Rows[i].ko = cpilist[i].ko;
            CPITableFile.Table.Rows[i].pt = cpilist[i].pt;
            CPITableFile.Table.Rows[i].ru = cpilist[i].ru;
            CPITableFile.Table.Rows[i].th = cpilist[i].th;
            CPITableFile.Table.Rows[i].tr = cpilist[i].tr;
            CPITableFile.Table.Rows[i].vi = cpilist[i].vi;
            addCPIDscription(i);
        }
    }

    /// <summary>
    /// Fetches IconURL + name + ".png" and saves the bytes under the same file name in the folder
    /// chosen by pathForDocumentsFile.
    /// </summary>
    IEnumerator downloadImage(string filename)
    {
        Debug.Log(IconURL + filename + ".png");
        WWW myWWW = new WWW(IconURL + filename + ".png");
        yield return myWWW;
        string path = pathForDocumentsFile(filename + ".png");
        File.WriteAllBytes(path, myWWW.bytes);
    }


    /// <summary>
    /// Both cooldowns drop by the fixed step only while positive, so they stop just at or slightly
    /// below zero, which the check methods treat as ready.
    /// </summary>
    private void FixedUpdate()
    {
        if (admobtimer > 0)
        {
            admobtimer -= Time.fixedDeltaTime;
        }

        if (unityadstimer > 0)
        {
            unityadstimer -= Time.fixedDeltaTime;
            Debug.Log(unityadstimer);
        }
    }

    //
    //광고 IDLE 체크
    //

    public bool admobcheckTimer()
    {
        // Zero or below means ready, which also covers the -1 that getAdvertiserLoopTime returns
        // for an out-of-range row.
        if (admobtimer <= 0)
        {
            return true;
        }
        return false;
    }

    public bool unityadscheckTimer()
    {
        if (unityadstimer <= 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The cast truncates toward zero: 12.7 shows as "12" and -0.02 as "0".
    /// </summary>
    public string outputadmobTime()
    {
        return ((int)admobtimer).ToString();
    }

    public string outputunityadsTime()
    {
        return ((int)unityadstimer).ToString();
    }

    /// <summary>
    /// Re-run for each unityad row that Load finds; testmode is always false from there.
    /// </summary>
    void setUnityAds(string id,bool testmode)
    {
        Advertisement.Initialize(id, testmode);
        _ShowOpt.resultCallback = OnAdsShowResultCallBack;
    }

    /// <summary>
    /// Only a finished ad starts the cooldown and pays; a skipped or failed ad leaves the timer and
    /// the player data as they were.
    /// </summary>
    private void OnAdsShowResultCallBack(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            unityadstimer = getAdvertiserLoopTime(tablenumber);
            Debug.Log(unityadstimer);
            giveAdReward();
        }
    }

    /// <summary>
    /// AdMob's reward for the row in tablenumber: its cooldown starts, then it pays as Unity Ads does.
    /// </summary>
    public void OnAdmobRewarded(object sender, Reward reward)
    {
        admobtimer = getAdvertiserLoopTime(tablenumber);
        giveAdReward();
    }

    /// <summary>
    /// Pays the reward of ad row tablenumber and saves the player data. For reward 50 with type 2,
    /// the toast is "50 " followed by two translated strings, and dia grows by 50.
    /// </summary>
    void giveAdReward()
    {
        if (activity == null)
        {
            activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
        }
        // The toast's translation key is picked by reward type: 2 and 3 have their own keys, and
        // every other type, 1 included, uses "popup_0040".
        activity.CallStatic("makeToast", getAdvertiserReard(tablenumber) + " " + CTransLateSystemManager.Instance.getTransLation(getAdvertiserReardType(tablenumber) == 2 ? "popup_0041" : getAdvertiserReardType(tablenumber) == 3 ? "popup_0065" : "popup_0040") + CTransLateSystemManager.Instance.getTransLation("popup_0009"));
        // Types other than 1, 2 or 3 still show the toast and save, but add nothing.
        if (getAdvertiserReardType(tablenumber) == 1)
        {
            CPlayerData.Instance.gold += getAdvertiserReard(tablenumber);
        }
        else if (getAdvertiserReardType(tablenumber) == 2)
        {
            CPlayerData.Instance.dia += getAdvertiserReard(tablenumber);
        }
        else if (getAdvertiserReardType(tablenumber) == 3)
        {
            CPlayerData.Instance.ticektcount += getAdvertiserReard(tablenumber);
        }

        // Saves after every payout, whatever the reward type.
        CGameSystemManager.Instance.writePlayerData();
    }


    public bool isUnityAdsReady()
    {
        return Advertisement.IsReady();
    }

    /// <summary>
    /// When Unity Ads is not ready, nothing happens and tablenumber is left unchanged.
    /// </summary>
    public void showUnityAds(int tablenum)
    {
        if (Advertisement.IsReady())
        {
            // tablenumber is set before Show, because the result callback reads it to pick the
            // reward row.
            tablenumber = tablenum;
            Advertisement.Show(null, _ShowOpt);
        }
    }

    //
    //자체 설치된 패키지 처리
    //

    void writeInstalled()
    {
        // Builds one comma-joined line with a trailing comma: ["a","b"] becomes "a,b,".
        string[] t = installedpackage.ToArray();
        string s = string.Empty;

        for (int i = 0; i < t.Length; i++)
        {
            s += t[i] + ",";
        }
        writeStringToFile(s, "installed.dat");
    }

    /// <summary>
    /// Counts both confirmed packages and ones still pending, so an app the player was sent to
    /// install counts as installed before it is confirmed.
    /// </summary>
    public bool checkPackageInstalled(string package)
    {
        if (installedpackage.Contains(package)) return true;
        if (packagename.Contains(package)) return true;
        return false;
    }

    /// <summary>
    /// Only confirmed packages count here, unlike checkPackageInstalled.
    /// </summary>
    public bool checkRewardPackageInstalled(string package)
    {
        if (installedpackage.Contains(package)) return true;

        return false;
    }

    AndroidJavaClass activity;

    /// <summary>
    /// Starts an install offer for package s. A package that is already confirmed only gets a
    /// toast. A new package becomes pending and is sent to checkPackage on the Android side. A
    /// package already pending is moved to installedpackage with a toast, without any reward being
    /// paid.
    /// </summary>
    public void Call(string s)
    {
        // First branch: the package is not pending yet.
        if (!packagename.Contains(s))
        {
            if (installedpackage.Contains(s))
            {
                if (activity == null)
                {
                    activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
                }
                activity.CallStatic("makeToast", "이미 설치된 앱입니다.");
                return;
            }
            packagename.Add(s);
        }
        else
        {
            // The package stays in packagename here; only the installed list is updated.
            if (!installedpackage.Contains(s))
            {
                installedpackage.Add(s);
                if (activity == null)
                {
                    activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
                }
                activity.CallStatic("makeToast", "이미 설치된 앱입니다.");
            }
            return;
        }


        // Remembered so that getCheckPackage can open the store page for it when the check comes
        // back "false".
        installpackage = s;
        if (activity == null)
        {
            activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
        }
        activity.CallStatic("checkPackage", s);
    }

    /// <summary>
    /// Stores the name requested by getRuntimePackage; Load then leaves out any CPI row with this
    /// name.
    /// </summary>
    public void getRuntimePackageName(string data)
    {
        runtimepackage = data;
    }

    /// <summary>
    /// Takes the result of a poll: "false" means not installed yet. A pending package is moved to
    /// installedpackage and paid once with its CPI reward. The return value is true for any other
    /// string, pending or not.
    /// </summary>
    public bool getCheckPackageCoroutine(string package)
    {
        if (package.Equals("false")) return false;

        if (packagename.Contains(package))  // 설치 완료
        {
            installedpackage.Add(package);
            packagename.Remove(package);

            if (getCPIRewardType(package) == 1)
            {
                if (activity == null)
                {
                    activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
                }
                activity.CallStatic("makeToast", getCPIReward(package) + " " + CTransLateSystemManager.Instance.getTransLation("popup_0040") + CTransLateSystemManager.Instance.getTransLation("popup_0009"));
                CPlayerData.Instance.gold += getCPIReward(package);
            }
            else if (getCPIRewardType(package) == 2)
            {
                if (activity == null)
                {
                    activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
                }
                activity.CallStatic("makeToast", getCPIReward(package) + " " + CTransLateSystemManager.Instance.getTransLation("popup_0041") + CTransLateSystemManager.Instance.getTransLation("popup_0009"));
                CPlayerData.Instance.dia += getCPIReward(package);
            }
            else if (getCPIRewardType(package) == 3)
            {
                if (activity == null)
                {
                    activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
                }
                activity.CallStatic("makeToast", getCPIReward(package) + " " + CTransLateSystemManager.Instance.getTransLation("popup_0065") + CTransLateSystemManager.Instance.getTransLation("popup_0009"));
                CPlayerData.Instance.ticektcount += getCPIReward(package);
            }
            CGameSystemManager.Instance.writePlayerData();
        }

        return true;

    }

    /// <summary>
    /// Takes the result of the check started by Call. "false" opens the store page for
    /// installpackage and starts polling. Any other value is recorded as installed and answered
    /// with the already-installed toast, with no reward.
    /// </summary>
    public bool getCheckPackage(string package)
    {
        // The literal "false" is the not-installed signal; every other string is treated as a
        // package name.
        if (package.Equals("false"))
        {
            Application.OpenURL("market://details?id=" + installpackage);
            StartCoroutine(checkPackage());
            return false;
        }

        // The package leaves the pending list here, so a later poll result for it pays nothing.
        if (packagename.Contains(package))
        {
            packagename.Remove(package);
        }
        if (!installedpackage.Contains(package))
        {
            installedpackage.Add(package);
        }

        if (activity == null)
        {
            activity = new AndroidJavaClass("ad.cpi.cdn.adcpicdn");
        }
        activity.CallStatic("makeToast", "이미 설치된 앱입니다.");

        return true;
    }

    /// <summary>
    /// Same bookkeeping as getCheckPackage, but with no toast, no store page and no reward; it
    /// suits the per-row check made during Load.
    /// </summary>
    public bool getInitCheckPackage(string package)
    {
        if (package.Equals("false")) return false;

        if (packagename.Contains(package))
        {
            packagename.Remove(package);
        }
        if (!installedpackage.Contains(package))
        {
            installedpackage.Add(package);
        }
        return true;
    }




    /// <summary>
    /// Returning to the app, for example after visiting the store, resumes polling while any
    /// install is still pending.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (hasFocus)
        {
            if (packagename.Count > 0)
            {
                StartCoroutine(checkPackage());
            }
        }
    }

    /// <summary>
    /// Polls every pending package, waits one second, then starts a fresh copy of itself. The chain
    /// ends once packagename is empty.
    /// </summary>
    IEnumerator checkPackage()
    {
        if (packagename.Count > 0)
        {
            for (int i = 0; i < packagename.Count; i++)
            {
                // Each answer comes back asynchronously through getCheckPackageCoroutine, which
                // may shrink packagename after this loop has run.
                activity.CallStatic("checkPackageCoroutine", packagename[i]);
            }
            yield return new WaitForSeconds(1.0f);
            StartCoroutine(checkPackage());
        }

        yield return null;
    }

    /*
                                                                   Setter & Getter
    */

    public static AD_CPI_CDN Instance
    {
        // Looks the object up by type first, then by the object name "AD CPI CDN". It returns null
        // if neither lookup finds it, and the result is cached once found.
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(AD_CPI_CDN)) as AD_CPI_CDN;

                if (_instance == null)
                {
                    if (GameObject.Find("AD CPI CDN") != null)
                    {
                        _instance = GameObject.Find("AD CPI CDN").GetComponent<AD_CPI_CDN>();
                    }
                }
            }
            return _instance;
        }
    }

    /*       ADTABLE       */

    public string getAdvertiser(int i)
    {
        string s = string.Empty;
        if (i < ADTableFile.Table.Rows.Length)
        {
            s = ADTableFile.Table.Rows[i].ads;
        }
        return s;
    }

    public string getAdvertiserID(int i)
    {
        string s = string.Empty;
        if (i < ADTableFile.Table.Rows.Length)
        {
            s = ADTableFile.Table.Rows[i].idx;
        }

        return s;
    }

    public string getAdvertiserIcon(int i)
    {
        string s = string.Empty;
        if (i < ADTableFile.Table.Rows.Length)
        {
            s = ADTableFile.Table.Rows[i].icon;
        }

        return s;
    }

    /// <summary>
    /// Returns -1 for an index past the end, so a reward with a bad tablenumber sets a cooldown
    /// that is already expired.
    /// </summary>
    public float getAdvertiserLoopTime(int i)
    {
        float s = -1f;
        if (i < ADTableFile.Table.Rows.Length)
        {
            s = ADTableFile.Table.Rows[i].time;
        }

        return s;
    }

    /// <summary>
    /// Only the upper bound is checked; a past-the-end index yields 0.
    /// </summary>
    public int getAdvertiserReard(int i)
    {
        int s = 0;
        if (i < ADTableFile.Table.Rows.Length)
        {
            s = ADTableFile.Table.Rows[i].reward;
        }

        return s;
    }

    public int getAdvertiserReardType(int i)
    {
        int s = 0;
        if (i < ADTableFile.Table.Rows.Length)
        {
            s = ADTableFile.Table.Rows[i].rewardtype;
        }

        return s;
    }

    /// <summary>
    /// Builds the key from the lower-cased language and the row. ("KO", 2) reads "ko-2", and if
    /// that text is shorter than two characters, "en-2" is returned instead. A language code with
    /// no entry makes the dictionary indexer throw KeyNotFoundException.
    /// </summary>
    public string getAdvertiserDscription(string lan, int i)
    {
        lan = lan.ToLower();
        string s = addescription[lan + "-" + i];

        if (s.Length <= 1)
        {
            s = addescription["en" + "-" + i];
        }

        return s;
    }

    /*       CPITABLE       */

    public string getCPIDscription(string lan, int i)
    {
        // Same lookup and English fallback as getAdvertiserDscription, but over the CPI rows.
        lan = lan.ToLower();
        string s = cpidescription[lan + "-" + i];

        if (s.Length <= 1)
        {
            s = cpidescription["en" + "-" + i];
        }

        return s;
    }

    public string getPackage(int i)
    {
        string s = string.Empty;
        if (i < CPITableFile.Table.Rows.Length)
        {
            s = CPITableFile.Table.Rows[i].package;
        }

        return s;
    }

    /// <summary>
    /// Scans every row without stopping, so if several rows share a package, the last one's reward
    /// wins. An unknown package yields 0.
    /// </summary>
    public int getCPIReward(string package)
    {
        int s = 0;
       
        for(int i=0;i<CPITableFile.Table.Rows.Length;i++)
        {
            if (CPITableFile.Table.Rows[i].package.Equals(package))
            {
                s = CPITableFile.Table.Rows[i].reward;
            }
        }
        return s;
    }

    public int getCPIRewardType(string package)
    {
        int s = 0;

        for (int i = 0; i < CPITableFile.Table.Rows.Length; i++)
        {
            if (CPITableFile.Table.Rows[i].package.Equals(package))
            {
                s = CPITableFile.Table.Rows[i].rewardtype;
            }
        }
        return s;
    }

    /// <summary>
    /// Overload by row index rather than by package; past-the-end gives 0.
    /// </summary>
    public int getCPIReward(int i)
    {
        int s = 0;
        if (i < CPITableFile.Table.Rows.Length)
        {
            s = CPITableFile.Table.Rows[i].reward;
        }

        return s;
    }

    public string getCPIIcon(int i)
    {
        string s = string.Empty;
        if (i < CPITableFile.Table.Rows.Length)
        {
            s = CPITableFile.Table.Rows[i].icon;
        }

        return s;
    }

    /*       ETC       */

    public void setTableNumber(int i)
    {
        // Only this method and showUnityAds write tablenumber, so the AdMob path depends on a
        // caller setting it here before the reward arrives.
        tablenumber = i;
    }

    public int getTableNumber()
    {
        return tablenumber;
    }


    /// <summary>
    /// Registers the 16 language strings of ad row i. Dictionary.Add throws if a key such as "ko-0"
    /// is already present.
    /// </summary>
    public void addADDscription(int i)
    {
        addescription.Add("ko" + "-" + i, ADTableFile.Table.Rows[i].ko);
        addescription.Add("en" + "-" + i, ADTableFile.Table.Rows[i].en);
        addescription.Add("ja" + "-" + i, ADTableFile.Table.Rows[i].ja);
        addescription.Add("ct" + "-" + i, ADTableFile.Table.Rows[i].ct);
        addescription.Add("cs" + "-" + i, ADTableFile.Table.Rows[i].cs);
        addescription.Add("de" + "-" + i, ADTableFile.Table.Rows[i].de);
        addescription.Add("es" + "-" + i, ADTableFile.Table.Rows[i].es);
        addescription.Add("fr" + "-" + i, ADTableFile.Table.Rows[i].fr);
        addescription.Add("hi" + "-" + i, ADTableFile.Table.Rows[i].hi);
        addescription.Add("id" + "-" + i, ADTableFile.Table.Rows[i].id);
        addescription.Add("it" + "-" + i, ADTableFile.Table.Rows[i].it);
        addescription.Add("pt" + "-" + i, ADTableFile.Table.Rows[i].pt);
        addescription.Add("ru" + "-" + i, ADTableFile.Table.Rows[i].ru);
        addescription.Add("th" + "-" + i, ADTableFile.Table.Rows[i].th);
        addescription.Add("tr" + "-" + i, ADTableFile.Table.Rows[i].tr);
        addescription.Add("vi" + "-" + i, ADTableFile.Table.Rows[i].vi);
    }

    /// <summary>
    /// CPI counterpart of addADDscription, with keys in the same "language-index" form.
    /// </summary>
    public void addCPIDscription(int i)
    {
        cpidescription.Add("ko" + "-" + i, CPITableFile.Table.Rows[i].ko);
        cpidescription.Add("en" + "-" + i, CPITableFile.Table.Rows[i].en);
        cpidescription.Add("ja" + "-" + i, CPITableFile.Table.Rows[i].ja);
        cpidescription.Add("ct" + "-" + i, CPITableFile.Table.Rows[i].ct);
        cpidescription.Add("cs" + "-" + i, CPITableFile.Table.Rows[i].cs);
        cpidescription.Add("de" + "-" + i, CPITableFile.Table.Rows[i].de);
        cpidescription.Add("es" + "-" + i, CPITableFile.Table.Rows[i].es);
        cpidescription.Add("fr" + "-" + i, CPITableFile.Table.Rows[i].fr);
        cpidescription.Add("hi" + "-" + i, CPITableFile.Table.Rows[i].hi);
        cpidescription.Add("id" + "-" + i, CPITableFile.Table.Rows[i].id);
        cpidescription.Add("it" + "-" + i, CPITableFile.Table.Rows[i].it);
        cpidescription.Add("pt" + "-" + i, CPITableFile.Table.Rows[i].pt);
        cpidescription.Add("ru" + "-" + i, CPITableFile.Table.Rows[i].ru);
        cpidescription.Add("th" + "-" + i, CPITableFile.Table.Rows[i].th);
        cpidescription.Add("tr" + "-" + i, CPITableFile.Table.Rows[i].tr);
        cpidescription.Add("vi" + "-" + i, CPITableFile.Table.Rows[i].vi);
    }

    /// <summary>
    /// Picks a writable folder for each platform and joins the file name onto it.
    /// </summary>
    private string pathForDocumentsFile(string fileName)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Drops the last five characters of dataPath and then its last folder, and uses the
            // Documents folder there: ".../App.app/Data" becomes ".../App.app", then "...", then
            // ".../Documents/name".
            string path = Application.dataPath.Substring(0, Application.dataPath.Length - 5);
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(Path.Combine(path, "Documents"), fileName);
        }

        else if (Application.platform == RuntimePlatform.Android)
        {
            // Uses the parent of persistentDataPath, so the file sits one folder above it.
            string path = Application.persistentDataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, fileName);
        }

        else
        {
            // Elsewhere, the folder that holds dataPath, for example "C:/Game/Game_Data" gives
            // "C:/Game/name".
            string path = Application.dataPath;
            path = path.Substring(0, path.LastIndexOf('/'));
            return Path.Combine(path, fileName);
        }
    }

    /// <summary>
    /// Returns null when the file does not exist.
    /// </summary>
    private string readStringFromFile(string fileName)
    {
        string s = pathForDocumentsFile(fileName);
        if (File.Exists(s))
        {
            FileStream stream = new FileStream(s, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(stream);
            string ret = null;
            // Reads only the first line, which matches the single line that writeStringToFile
            // writes.
            ret = reader.ReadLine();
            reader.Close();
            stream.Close();
            return ret;
        }

        return null;
    }

    /// <summary>
    /// Returns the whole file, including the line break that writeStringToFile adds, or null if the
    /// file is missing.
    /// </summary>
    private string readStringFromFileAll(string fileName)
    {
        string s = pathForDocumentsFile(fileName);
        if (File.Exists(s))
        {
            FileStream stream = new FileStream(s, FileMode.Open, FileAccess.Read);
            StreamReader reader = new StreamReader(stream);
            string ret = null;
            ret = reader.ReadToEnd();
            reader.Close();
            stream.Close();
            return ret;
        }

        return null;
    }

    /// <summary>
    /// FileMode.Create replaces any existing file, so each write keeps only the newest string.
    /// </summary>
    private void writeStringToFile(string str, string fileName)
    {
        string savePath = pathForDocumentsFile(fileName);
        FileStream stream = new FileStream(savePath, FileMode.Create, FileAccess.Write);
        StreamWriter writer = new StreamWriter(stream);
        // WriteLine adds a line break after the text, so "a,b," is stored as one line.
        writer.WriteLine(str);
        writer.Close();
        stream.Close();
    }
}
