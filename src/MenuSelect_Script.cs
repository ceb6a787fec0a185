/*
 * Runs the menu scene: on start it records the screen aspect, hides a highlighter off screen,
 * shows the language picker or applies the stored language, and handles ad caching and
 * interstitials. It then unlocks zones by total stars, saves, and shows the screen held in the
 * static screenToLoad. changeScreen moves this object up 200 units per screen index, turns every
 * menu off and turns the chosen one on, with extra setup for some screens. Static fields such as
 * screenToLoad and disableAllClicks carry state across scene loads and are read by other scripts.
 * A pending offer string waits in StartBatch until the menu is idle, then SetBatchOffer grants its
 * items and shows a popup.
 */
using UnityEngine;
using System.Collections;

public class MenuSelect_Script : MonoBehaviour 
{
    public static float aspectRatio = 1.5f;
    public static float aspectFactor;

	public GameObject[] menuList;

	public static Screens screenToLoad;

	public GameObject whiteAlphaFlash;

    public static bool firstTimeMenuLoad = true;

    public static bool disableAllClicks = false;

    public GameObject shopPrefab;
    public GameObject watchVideoAdPrefab;

    public static bool showAd = false;

    public static string batchOfferRedeemed = "null";
    public static string batchTitle = "null";
    public static string batchDesc = "null";

    public GameObject settingsScreen;

    private bool[] menusEnabledList;

    public GameObject languageSelectPrefab;

    public GameObject highlighter;
    public GameObject batchOfferPrefab;

    public static Transform highlighterTransform;

	void Start(){

        // Multiplying by 1f forces float division; a 1920x1080 screen gives about 1.78, so
        // aspectFactor is about -0.28, while a 3:2 screen gives 0.
        aspectRatio = Screen.width*1f / (Screen.height*1f);
        aspectFactor = 1.5f - aspectRatio;

        // The highlighter is parked far away with its visual hidden until other code moves it
        // through the static transform.
        highlighterTransform = (Instantiate(highlighter) as GameObject).transform;
        highlighterTransform.position = new Vector3(1000,1000,1000);
        highlighterTransform.Find("visual").GetComponent<Renderer>().enabled = false;

        Debug.Log("Width : " + Screen.width + "\nHeight : " + Screen.height);

        // The first open shows the language picker and blocks clicks; later loads only apply the
        // stored language.
        if(GameControler_Script.firsttimeGameOpened){
            Instantiate(languageSelectPrefab);
            MenuSelect_Script.disableAllClicks = true;
        }
        else{
            Localization_Script.instance.ChangeLanguage();
        }

        // Cleared after the check so the picker appears only once per game run.
        GameControler_Script.firsttimeGameOpened = false;
        

        if(!Ads_Script.hasCachedMoreApps("mainMenu"))
        {
            Ads_Script.cacheMoreApps("mainMenu");
        }

        // When no ad is due, or the category is "A", the current time is stored in
        // SuccessMenu_Script.adTime instead of showing an interstitial.
        if(showAd && GameControler_Script.categoryNumber != "A")
        {
            Debug.Log("IsCached Main_Menu : " + Ads_Script.hasCachedInterstitial("Main_Menu"));
            if(Ads_Script.hasCachedInterstitial("Main_Menu"))
            {
                Debug.Log("Showing Interstitial Main_Menu");
                Ads_Script.showInterstitial("Main_Menu");
            }
        }
        else
        {
            SuccessMenu_Script.adTime = Time.time;
        }


        if(GameControler_Script.currentAndroidBuildType == androidBuildType.GooglePlayStore){
            if(!showAd && !Application.isEditor){
                AndroidManager_Script.jo.Call("startBatchListeninig");
            }
            // The literal string "null", not a null reference, marks that no offer is pending.
            if(batchOfferRedeemed != "null"){
                StartCoroutine("StartBatch");
            }
        }


        int totalStars = GameControler_Script.GetTotalStarsCollected();
        // The checks are independent: 95 stars unlocks the first level of zone 2, zone 3 and hard
        // zone 1, but not the bedroom. The result is saved at once.
        if(totalStars >= 30){
            GameControler_Script.levelsZone2[0].unlockedFlag = true;
        }
        if(totalStars >= 60){
            GameControler_Script.levelsZone3[0].unlockedFlag = true;
        }
        if(totalStars >= 90){
            GameControler_Script.levelsZoneHard1[0].unlockedFlag = true;
        }
        if(totalStars >= 120){
            GameControler_Script.levelsBedroom[0].unlockedFlag = true;
        }
        GameControler_Script.instance.SaveData();

        Help_Script.helpImagesDone = true;

        changeScreen(screenToLoad);

        // The first menu load keeps the current music; later loads switch to track 1.
        if(!firstTimeMenuLoad)
        {
            Music_Manager_Script.instance.ChangeMusic(1);
        }
        firstTimeMenuLoad = false;

    }

    public void changeScreen(Screens s)
    {   

        // This reads the previous screenToLoad before it is overwritten, so returning from credits
        // to the main screen re-enables clicks.
        if(screenToLoad == Screens.CreditScreen && s == Screens.MainScreen){
            MenuSelect_Script.disableAllClicks = false;
        }

        screenToLoad = s;

        Instantiate(GameControler_Script.instance.whiteAlphaFlash);

        transform.position = Vector3.zero;

        int screenIndex = (int)s;

        if(s != Screens.CreditScreen)
        {
            // Screen index 2 puts this object at y 400; the credit screen is pushed to y 5000, out
            // of view.
            transform.position = new Vector3( 0 , 200 * screenIndex ,0);
            transform.Find("CreditScreen").localPosition = new Vector3(0,5000,0);
        }
        else
        {
            transform.Find("CreditScreen").localPosition = new Vector3(0,0,0);
        }

        // menuList must follow the order of the Screens values, because the enum value is used as
        // the index.
        foreach(GameObject g in menuList)
        {
            g.SetActive(false);
        }

        menuList[screenIndex].SetActive(true);

        if(s == Screens.CreditScreen)
        {
            // The main screen stays active behind the credits.
            menuList[(int)Screens.MainScreen].SetActive(true);
            transform.Find("CreditScreen").GetComponent<CreditScreen_Script>().ResetTextGroupPosition();
        }
        else if(s == Screens.ZoneSelectScreen)
        {
            transform.Find("ZoneSelectScreen").GetComponent<ZoneSelectScreen_Script>().ResetScrollingGroupPosition();
        }
        else if(s == Screens.JigsawScreen)
        {
            transform.Find("JigsawScreen").GetComponent<Jigsaw_Script>().Initialize();
        }
        else if(s == Screens.MainScreen)
        {   
            // Category "A" moves the remove-ads button away and passes 0 to SetRemoveAdsStatus;
            // other categories pass 10.
            if(GameControler_Script.categoryNumber == "A")
            {
                menuList[screenIndex].transform.Find("MainRemoveAds").localPosition = new Vector3(1000,1000,40);
                menuList[screenIndex].GetComponent<MainScreen_Script>().SetRemoveAdsStatus(0);
            }
            else
            {
                menuList[screenIndex].GetComponent<MainScreen_Script>().SetRemoveAdsStatus(10);
            }
        }

    }

    /// <summary>
    /// Records which menus are active, then turns all on; DisableSomeMenusAfterTranslation must
    /// follow to turn off the ones that were inactive.
    /// </summary>
    public void EnableAllMenusForTranslation()
    {
        // The array has six slots, so menuList may hold at most six menus.
        menusEnabledList = new bool[6];
        for(int i=0;i<menuList.Length;i++){
            if(menuList[i].activeInHierarchy){
                menusEnabledList[i] = true;
            }
        }

        foreach(GameObject g in menuList){
            g.SetActive(true);
        }
    }

    public void DisableSomeMenusAfterTranslation()
    {
        for(int i=0;i<menuList.Length;i++){
            // menusEnabledList is only set by EnableAllMenusForTranslation, which must run first.
            if(!menusEnabledList[i]){
                menuList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Splits the offer on '^' and grants one purchase per known token, ignoring unknown ones;
    /// "UNLOCK_ROOM_2^UNLOCK_ROOM_3" calls PurchaseItem(0) then PurchaseItem(1). In the editor it
    /// only clears the offer.
    /// </summary>
    private void SetBatchOffer(){

        if(Application.isEditor)
        {
            batchOfferRedeemed = "null";
            return;
        }

        string[] temp = batchOfferRedeemed.Split("^"[0]);

        for(int i=0;i<temp.Length;i++){

            if(temp[i] == "UNLOCK_ALL"){
                print("Redeem Success for All Unlock");
                AnalyticsManager.logEvent("Redeem Success for All Unlock");
                GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(3);
            }
            else if(temp[i] == "UNLOCK_ROOM_MYSTERY"){
                print("Redeem Success for Hard Zone 1");
                AnalyticsManager.logEvent("Redeem Success for Hard Zone 1");
                GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(2);
            }
            else if(temp[i] == "UNLOCK_ROOM_3"){
                print("Redeem Success for Zone 3");
                AnalyticsManager.logEvent("Redeem Success for Zone 3");
                GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(1);
            }
            else if(temp[i] == "UNLOCK_ROOM_2"){
                print("Redeem Success for Zone 2");
                AnalyticsManager.logEvent("Redeem Success for Zone 2");
                GameObject.Find("GameController").GetComponent<GameControler_Script>().PurchaseItem(0);
            }
        }

        // Reset before showing the popup so the same offer is not granted on a later menu load.
        batchOfferRedeemed = "null";

        GameObject offerClone = Instantiate(batchOfferPrefab) as GameObject;

        offerClone.transform.Find("Title").GetComponent<UILabel>().text = batchTitle;
        offerClone.transform.Find("Text").GetComponent<UILabel>().text = batchDesc;

        // Clicks stay blocked while the offer popup is shown.
        MenuSelect_Script.disableAllClicks = true;
    }

    public IEnumerator StartBatch(){

        // Checked at each frame end; the loop ends only when clicks are allowed and the main,
        // level select or zone select screen is current.
        while (true){

            yield return new WaitForEndOfFrame();
            
            if(!MenuSelect_Script.disableAllClicks && (MenuSelect_Script.screenToLoad == Screens.MainScreen || MenuSelect_Script.screenToLoad == Screens.levelSelectScreen || MenuSelect_Script.screenToLoad == Screens.ZoneSelectScreen)){
                break;
            }
        }
        SetBatchOffer();
    }

}
