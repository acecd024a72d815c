/*
 * Shows a Facebook Audience Network native ad inside a level-select strip, with an optional
 * cross-promotion fallback. Update compares this ad's left and right border transforms with the
 * manager's visible window, calling LoadAd when the ad scrolls in and HideBothAds when it scrolls
 * out. LoadAd swaps in a fresh NativeAd and wires its callbacks: success fills the texts and shows
 * child 0, and failure falls back through HideNativeAd. Children are used by index: 0 is the
 * native ad panel, 1 the cross-promotion panel (only touched when dualAd is set), and 2 the
 * placeholder.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using AudienceNetwork;

[RequireComponent(typeof(CanvasRenderer))]
[RequireComponent(typeof(RectTransform))]
public class FacebookNativeAd : MonoBehaviour
{
    private NativeAd nativeAd;

    //Texts and images
    [Header("Text:")] public Text title;
    /// <summary>
    /// When false, OnGUI never copies the downloaded cover image into coverImage.
    /// </summary>
    [Header("Images:")] public bool hasCoverImage;
    public Image coverImage, iconImage;

    //Buttons
    [Header("Buttons:")] public Text callToAction;
    public Button callToActionButton;
    public RawImage zenvirixAdIcon;
    public Text zenvirixAdTitle;
    public string zenvirixAdURL;
    /// <summary>
    /// Enables child 1 as a cross-promotion fallback when no native ad can be shown.
    /// </summary>
    public bool dualAd = false;

    public bool isVisible = false;
    public bool loadOnAwake = false;
    /// <summary>
    /// Set once a load is started for the current pass through the window, so Update does not
    /// reload every frame; cleared when the ad leaves the window or is disabled.
    /// </summary>
    public bool nativeAdLoadedOnce = false;

    public Image adChoiceIcon;
    private string adChoiceLink;
    public Button adChoicesText;

    /// <summary>
    /// Pause-menu ads use a separate placement ID and skip Update's visibility checks entirely.
    /// </summary>
    public bool pauseNativeAd = false;

    public Transform leftBorder;
    public Transform rightBorder;
    private bool canLoadAd = false;

    /// <summary>
    /// True while the AdChoices badge is expanded; a second tap in that state opens the link.
    /// </summary>
    public bool adChoicesOpened = false;

    void Awake()
    {
        nativeAdLoadedOnce = false;
        adChoicesOpened = false;
        if (loadOnAwake)
        {
            LoadAd();
        }
    }

    /// <summary>
    /// Image downloads finish asynchronously in coroutines, so their sprites are polled here on
    /// every GUI event rather than assigned in the load callback.
    /// </summary>
    void OnGUI()
    {
        if (hasCoverImage == true)
        {
            if (nativeAd != null && nativeAd.CoverImage != null)
            {
                coverImage.color = Color.white;
                coverImage.sprite = nativeAd.CoverImage;
            }
        }

        if (nativeAd != null && nativeAd.IconImage != null)
        {
            iconImage.color = Color.white;
            iconImage.sprite = nativeAd.IconImage;
        }

        if (nativeAd != null && nativeAd.AdChoicesImage != null)
        {
            adChoiceIcon.sprite = nativeAd.AdChoicesImage;
        }
    }

    void Update()
    {
        if (!pauseNativeAd)
        {
            // Loads only when child 0 is inactive and the horizontal spans overlap, e.g. borders
            // at x=1 and x=3 against a window from 0 to 5.
            if (!nativeAdLoadedOnce && !this.transform.GetChild(0).gameObject.activeInHierarchy)
            {
                if (this.rightBorder.position.x > LevelSelectManager.levelSelectManager.nativeAdLeftBorder.position.x)
                {
                    if (this.leftBorder.position.x < LevelSelectManager.levelSelectManager.nativeAdRightBorder.position.x)
                    {
                        this.nativeAdLoadedOnce = true;
                        this.LoadAd();
                    }
                }
            }
            else
            {
                // Reached when a load has started or the ad is showing; hides only once the ad
                // lies entirely outside the window.
                if (this.rightBorder.position.x < LevelSelectManager.levelSelectManager.nativeAdLeftBorder.position.x ||
                    this.leftBorder.position.x > LevelSelectManager.levelSelectManager.nativeAdRightBorder.position.x)
                {
                    this.nativeAdLoadedOnce = false;
                    HideBothAds();
                }
            }
        }
    }

    public void SetDefaultAdParameters()
    {
        int randomAdIndex = 0;
        if (CrossPromotion.Instance != null)
        {
            // The integer overload excludes the upper bound, so the index falls in [0, Count).
            randomAdIndex = UnityEngine.Random.Range(0, CrossPromotion.Instance.crossPromotionData.Count);
            // The title comes from the entry's translation for the currently selected language.
            this.zenvirixAdTitle.text = CrossPromotion.Instance.crossPromotionData[randomAdIndex].appNameTranslations[LanguageManager.selectedLanguage];
            this.zenvirixAdIcon.texture = CrossPromotion.Instance.crossPromotionData[randomAdIndex].appIcon;
            this.zenvirixAdURL = CrossPromotion.Instance.crossPromotionData[randomAdIndex].link;
        }
    }

    void OnDestroy()
    {
        if (this.nativeAd)
        {
            this.nativeAd.Dispose();
        }

        Debug.Log("NativeAdTest was destroyed!");
    }

    public void LoadAd()
    {     
        // This local shadows the field so the callbacks below keep referring to this specific
        // request, even after a later LoadAd replaces the field.
        NativeAd nativeAd;
        if (pauseNativeAd)
        {
            // Any ID that is null, empty or shorter than five characters counts as unset and goes
            // straight to the fallback.
            if (GlobalVariables.pauseNativeAdPlacementID == null || GlobalVariables.pauseNativeAdPlacementID.Equals(string.Empty) || GlobalVariables.pauseNativeAdPlacementID.Length < 5)
            {
                this.HideNativeAd();
                return;
            }

            nativeAd = new NativeAd(GlobalVariables.pauseNativeAdPlacementID);
        }
        else
        {
            if (GlobalVariables.nativeAdPlacementID == null || GlobalVariables.nativeAdPlacementID.Equals(string.Empty) || GlobalVariables.nativeAdPlacementID.Length < 5)
            {
                this.HideNativeAd();
                return;
            }

            nativeAd = new NativeAd(GlobalVariables.nativeAdPlacementID);
        }

        if (adChoicesOpened)
        {
            adChoicesOpened = false;
            StopCoroutine("ShrinkAdChoices");
            adChoiceIcon.transform.parent.parent.GetComponent<Animator>().Play("HideAdChoices", 0, 1);
        }

        // The previous ad is disposed only after the new one is built, and only if it exists.
        if (this.nativeAd)
        {
            this.nativeAd.Dispose();
        }

        this.nativeAd = nativeAd;
        nativeAd.RegisterGameObjectForImpression(gameObject, new Button[] { callToActionButton });

        // Facebook Delegates
        nativeAd.NativeAdDidLoad = delegate ()
        {
            // Callbacks can arrive after the object is deactivated; coroutines cannot start on an
            // inactive object, so nothing is done then.
            if (this.gameObject.activeInHierarchy)
            {
                StartCoroutine(nativeAd.LoadIconImage(nativeAd.IconImageURL));
                StartCoroutine(nativeAd.LoadCoverImage(nativeAd.CoverImageURL));
                StartCoroutine(nativeAd.LoadAdChoicesImage(nativeAd.AdChoicesImageURL));

                title.text = nativeAd.Title;
                callToAction.text = nativeAd.CallToAction;
                adChoiceLink = nativeAd.AdChoicesLinkURL;

                // Listeners are cleared first so repeated loads do not stack duplicate handlers.
                adChoiceIcon.GetComponent<Button>().onClick.RemoveAllListeners();
                adChoiceIcon.GetComponent<Button>().onClick.AddListener(() => AdChoicesIconClick());

                adChoicesText.onClick.RemoveAllListeners();
                adChoicesText.onClick.AddListener(() => OpenLink());

                ShowNativeAd();
            }
        };

        nativeAd.NativeAdDidFailWithError = delegate (string error)
        {
            Debug.Log("Native ad failed to load with error: " + error);
            this.HideNativeAd();
            // Any load error is treated as lost connectivity by the level-select manager.
            LevelSelectManager.levelSelectManager.isInternetAvailable = false;
        };

        nativeAd.NativeAdWillLogImpression = delegate ()
        {
            Debug.Log("Native ad logged impression.");
        };

        nativeAd.NativeAdDidClick = delegate ()
        {
            Debug.Log("Native ad clicked.");
        };

        nativeAd.LoadAd();
    }

    public void OpenLink()
    {
        Application.OpenURL(adChoiceLink);
    }

    /// <summary>
    /// The first tap expands the badge for three seconds, and a tap while it is expanded opens the
    /// AdChoices link.
    /// </summary>
    public void AdChoicesIconClick()
    {
        if (!adChoicesOpened)
        {
            adChoicesOpened = true;
            adChoiceIcon.transform.parent.parent.GetComponent<Animator>().Play("ShowAdChoices", 0, 0);
            // Started by name so LoadAd's StopCoroutine with the same string can cancel it.
            StartCoroutine("ShrinkAdChoices");
        }
        else
        {
            OpenLink();
        }
    }

    IEnumerator ShrinkAdChoices()
    {
        yield return new WaitForSeconds(3f);
        adChoicesOpened = false;
        adChoiceIcon.transform.parent.parent.GetComponent<Animator>().Play("HideAdChoices", 0, 0);
    }

    public void CancelLoading()
    {
        // Affects only LoadAd calls scheduled with Invoke; coroutines started by LoadAdWithDelay
        // keep running.
        CancelInvoke("LoadAd");
    }

    public void ShowNativeAd()
    {
        this.transform.GetChild(0).gameObject.SetActive(true);
        if (dualAd)
        {
            this.transform.GetChild(1).gameObject.SetActive(false);
        }
        this.transform.GetChild(2).gameObject.SetActive(false);
    }

    public void HideNativeAd()
    {
        // With dualAd, a random cross-promotion entry replaces the native content and child 1 is
        // shown; otherwise all three children end up hidden.
        if (dualAd)
        {
            this.SetDefaultAdParameters();
            if (nativeAd != null && nativeAd.IconImage != null)
            {
                nativeAd.IconImage = null;
            }

            if (this.zenvirixAdIcon.texture != null)
            {
                // Builds a sprite covering the whole texture with a centred pivot; the cast
                // assumes the icon is a Texture2D.
                iconImage.sprite = Sprite.Create(this.zenvirixAdIcon.texture as Texture2D, new Rect(0f, 0f, this.zenvirixAdIcon.texture.width, this.zenvirixAdIcon.texture.height), new Vector2(.5f, .5f));
                title.text = zenvirixAdTitle.text;
                zenvirixAdIcon.color = Color.white;
                callToAction.text = "Install";
            }

            this.transform.GetChild(1).gameObject.SetActive(true);
        }
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(2).gameObject.SetActive(false);
    }

    public void HideBothAds()
    {
        CancelLoading();
        if (dualAd)
        {
            if (nativeAd != null && nativeAd.IconImage != null)
            {
                nativeAd.IconImage = null;
            }
            this.zenvirixAdIcon.texture = null;
            // Greys icons out to 0.7 while the placeholder in child 2 is shown.
            zenvirixAdIcon.color = new Color(.7f, .7f, .7f, 1);
            this.transform.GetChild(1).gameObject.SetActive(false);
        }
        iconImage.sprite = null;
        iconImage.color = new Color(.7f, .7f, .7f, 1);
        this.transform.GetChild(0).gameObject.SetActive(false);
        this.transform.GetChild(2).gameObject.SetActive(true);
    }

    public void LoadAdWithDelay(float delay)
    {
        StartCoroutine(LoadAdWithDelayCoroutine(delay));
    }

    IEnumerator LoadAdWithDelayCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        LoadAd();
    }

    public void GoToMarket()
    {
        Application.OpenURL(zenvirixAdURL);
    }

    /// <summary>
    /// Clearing the flag lets Update load again after re-enabling once the ad is back in the
    /// window.
    /// </summary>
    void OnDisable()
    {
        this.nativeAdLoadedOnce = false;
        this.HideBothAds();
    }

    void OnEnable()
    {
        // Picks a fresh cross-promotion entry each time the object becomes active.
        SetDefaultAdParameters();
    }

    public void RemoveAdCompletly()
    {
        CancelLoading();
        this.transform.GetChild(0).gameObject.SetActive(false);
        if (dualAd)
        {
            this.transform.GetChild(1).gameObject.SetActive(false);
        }
        this.transform.GetChild(2).gameObject.SetActive(false);
        // Deactivating the object also runs OnDisable, which calls HideBothAds again.
        this.gameObject.SetActive(false);
    }
}
