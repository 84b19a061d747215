/*
 * Drives the map-select description label. Each frame it shows a lock message and the unlock
 * button when the coverflow's selected index is past UserProfile.lockMission. Otherwise it types
 * the selected map's Language description into this object's dfLabel one character at a time while
 * cycling a speaker sprite. Start copies the 28 Language.LevelN strings into fields and picks the
 * first text to type, which Update needs because it reads arrString's length before rebuilding it.
 * The typing position lives in the static charIndex and restarts whenever the selection changes or
 * a locked map is shown.
 */
using UnityEngine;

public class LabelDescription : MonoBehaviour
{
 

    public dfSprite animSprite;
    public dfCoverflow slide;
    public dfLabel lblMapname;
    public GameObject btnUnlockMap;

    /// <summary>
    /// Index of the next character of arrString to type; because it is public and static, it is
    /// reset in Start, on a selection change and whenever a locked map is shown.
    /// </summary>
    public static int charIndex = 0;

    public static string[] mapName = new string[]
    {
        "m1","m1","m6","m7","m9","m4",
        "m2","m3","m3","m6","m2","m5",
        "m8","m4","m6","m5","m3","m7",
        "m2","m6","m4","m9","m5","m7",
        "m6","m2","m4","m9"
    };

    /// <summary>
    /// Display name per selection index, read directly by Update for lblMapname, so only indexes 0
    /// through 27 are valid; its 28 entries line up with the switch cases.
    /// </summary>
    public static string[] mapText = new string[]
    {
        "DUST","DUST","TRAIN","HABOR","CHINA 2","LEARN",
        "FOREST","CHINA","CHINA","TRAIN","FOREST","PORT",
        "DUST 2","LEARN","TRAIN","PORT","CHINA","HABOR",
        "FOREST","TRAIN","LEARN","CHINA 2","PORT","HABOR",
        "TRAIN","FOREST","LEARN","CHINA 2"
    };

    public static string[] levelMap = new string[]
    {
        "Dust","Dust","Train","Habor","China Dai","TapBan","Rung","China",
        "China","Train","Rung","BenCang","Dust Dai","TapBan","Train","BenCang","China","Habor",
        "Rung","Train","TapBan","China Dai","BenCang","Habor","Train","Rung","TapBan","China Dai"
    };

    /// <summary>
    /// Copies of Language.Level1 through Level28 taken once in Start; levelDesN is the description
    /// for selection index N - 1.
    /// </summary>
    private string levelDes1, levelDes2, levelDes3, levelDes4, levelDes5, levelDes6, levelDes7,
        levelDes8, levelDes9, levelDes10, levelDes11, levelDes12, levelDes13, levelDes14, levelDes15,
        levelDes16, levelDes17, levelDes18, levelDes19, levelDes20, levelDes21, levelDes22, levelDes23,
        levelDes24, levelDes25, levelDes26, levelDes27, levelDes28;


    private dfLabel lblDes;
    /// <summary>
    /// Prefix typed so far; lblDes is set to it after each new character.
    /// </summary>
    private string typedText;
    private char[] arrString;
    /// <summary>
    /// timer paces typing at one character per 0.02 s; timerAnim runs the separate sprite cycle.
    /// </summary>
    private float timer;
    private float timerAnim;
    /// <summary>
    /// Selection index whose description is being typed; it is seeded from slide.selectedIndex in
    /// Start so the first frame does not count as a selection change.
    /// </summary>
    private int typingIndex;
    void Start()
    {
        GoogleAnalytics.LogScreen("ChooseMap Screen");
        // Time.deltaTime scales with timeScale, so typing and the sprite cycle would never advance
        // at 0; this resets it to 1.
        Time.timeScale = 1f;
        lblDes = transform.GetComponent<dfLabel>();
        typingIndex = slide.selectedIndex;
        levelDes1 = Language.Level1;
        levelDes2 = Language.Level2;
        levelDes3 = Language.Level3;
        levelDes4 = Language.Level4;
        levelDes5 = Language.Level5;
        levelDes6 = Language.Level6;
        levelDes7 = Language.Level7;
        levelDes8 = Language.Level8;
        levelDes9 = Language.Level9;
        levelDes10 = Language.Level10;
        levelDes11 = Language.Level11;
        levelDes12 = Language.Level12;
        levelDes13 = Language.Level13;
        levelDes14 = Language.Level14;
        levelDes15 = Language.Level15;
        levelDes16 = Language.Level16;
        levelDes17 = Language.Level17;
        levelDes18 = Language.Level18;
        levelDes19 = Language.Level19;
        levelDes20 = Language.Level20;
        levelDes21 = Language.Level21;
        levelDes22 = Language.Level22;
        levelDes23 = Language.Level23;
        levelDes24 = Language.Level24;
        levelDes25 = Language.Level25;
        levelDes26 = Language.Level26;
        levelDes27 = Language.Level27;
        levelDes28 = Language.Level28;
        // Index N selects levelDes(N + 1), so index 4 types levelDes5, and any other index falls
        // back to levelDes1. Update's completion check reads arrString.Length before its own
        // switch runs, so arrString must be set here.
        switch (slide.selectedIndex)
        {
            case 0:
                arrString = levelDes1.ToCharArray();
                break;
            case 1:
                arrString = levelDes2.ToCharArray();
                break;
            case 2:
                arrString = levelDes3.ToCharArray();
                break;
            case 3:
                arrString = levelDes4.ToCharArray();
                break;
            case 4:
                arrString = levelDes5.ToCharArray();
                break;
            case 5:
                arrString = levelDes6.ToCharArray();
                break;
            case 6:
                arrString = levelDes7.ToCharArray();
                break;
            case 7:
                arrString = levelDes8.ToCharArray();
                break;
            case 8:
                arrString = levelDes9.ToCharArray();
                break;
            case 9:
                arrString = levelDes10.ToCharArray();
                break;
            case 10:
                arrString = levelDes11.ToCharArray();
                break;
            case 11:
                arrString = levelDes12.ToCharArray();
                break;
            case 12:
                arrString = levelDes13.ToCharArray();
                break;
            case 13:
                arrString = levelDes14.ToCharArray();
                break;
            case 14:
                arrString = levelDes15.ToCharArray();
                break;
            case 15:
                arrString = levelDes16.ToCharArray();
                break;
            case 16:
                arrString = levelDes17.ToCharArray();
                break;
            case 17:
                arrString = levelDes18.ToCharArray();
                break;
            case 18:
                arrString = levelDes19.ToCharArray();
                break;
            case 19:
                arrString = levelDes20.ToCharArray();
                break;
            case 20:
                arrString = levelDes21.ToCharArray();
                break;
            case 21:
                arrString = levelDes22.ToCharArray();
                break;
            case 22:
                arrString = levelDes23.ToCharArray();
                break;
            case 23:
                arrString = levelDes24.ToCharArray();
                break;
            case 24:
                arrString = levelDes25.ToCharArray();
                break;
            case 25:
                arrString = levelDes26.ToCharArray();
                break;
            case 26:
                arrString = levelDes27.ToCharArray();
                break;
            case 27:
                arrString = levelDes28.ToCharArray();
                break;
            default:
                arrString = levelDes1.ToCharArray();
                break;
        }
        // Resets the pacing timers and the static charIndex so each load of the scene types from
        // the first character.
        timer = 0f;
        timerAnim = 0f;
        charIndex = 0;
    }

    void Update()
    {
        // With lockMission 2, indexes 0 to 2 are typed and 3 onward show the lock text; the second
        // name label is used whenever Language.isEnglish is false.
        if (slide.selectedIndex > UserProfile.lockMission)
        {
            lblDes.Text = Language.MAPLOCK;
            btnUnlockMap.SetActive(true);
            if (Language.isEnglish)
            {
                lblMapname.Text = "LOCKED";
            }
            else
            {
                lblMapname.Text = "KHÓA";
            }
            // Clearing the typing state means that returning to an unlocked map, even the one
            // typingIndex still holds, retypes its description from the first character; lblDes
            // keeps the lock text until that first character replaces it.
            typedText = string.Empty;
            timer = 0;
            timerAnim = 0;
            charIndex = 0;
        }
        else
        {
            btnUnlockMap.SetActive(false);
            lblMapname.Text = mapText[slide.selectedIndex];
            // A changed selection restarts the typewriter; typingIndex holds the index currently
            // being typed.
            if (typingIndex != slide.selectedIndex)
            {
                lblDes.Text = string.Empty;
                typedText = string.Empty;
                timer = 0;
                timerAnim = 0;
                charIndex = 0;
                typingIndex = slide.selectedIndex;
            }
            // Typing is done once every character is out: the sprite rests on tell1 and the frame
            // ends, which stops the cycle below. An empty description ends here on its first
            // frame. The check uses arrString as last set, by Start or an earlier frame.
            if (charIndex == arrString.Length)
            {
                animSprite.SpriteName = "tell1";
                return;
            }
            // Rebuilt every frame from the current selection; the default branch mirrors Start.
            switch (slide.selectedIndex)
            {
                case 0:
                    arrString = levelDes1.ToCharArray();
                    break;
                case 1:
                    arrString = levelDes2.ToCharArray();
                    break;
                case 2:
                    arrString = levelDes3.ToCharArray();
                    break;
                case 3:
                    arrString = levelDes4.ToCharArray();
                    break;
                case 4:
                    arrString = levelDes5.ToCharArray();
                    break;
                case 5:
                    arrString = levelDes6.ToCharArray();
                    break;
                case 6:
                    arrString = levelDes7.ToCharArray();
                    break;
                case 7:
                    arrString = levelDes8.ToCharArray();
                    break;
                case 8:
                    arrString = levelDes9.ToCharArray();
                    break;
                case 9:
                    arrString = levelDes10.ToCharArray();
                    break;
                case 10:
                    arrString = levelDes11.ToCharArray();
                    break;
                case 11:
                    arrString = levelDes12.ToCharArray();
                    break;
                case 12:
                    arrString = levelDes13.ToCharArray();
                    break;
                case 13:
                    arrString = levelDes14.ToCharArray();
                    break;
                case 14:
                    arrString = levelDes15.ToCharArray();
                    break;
                case 15:
                    arrString = levelDes16.ToCharArray();
                    break;
                case 16:
                    arrString = levelDes17.ToCharArray();
                    break;
                case 17:
                    arrString = levelDes18.ToCharArray();
                    break;
                case 18:
                    arrString = levelDes19.ToCharArray();
                    break;
                case 19:
                    arrString = levelDes20.ToCharArray();
                    break;
                case 20:
                    arrString = levelDes21.ToCharArray();
                    break;
                case 21:
                    arrString = levelDes22.ToCharArray();
                    break;
                case 22:
                    arrString = levelDes23.ToCharArray();
                    break;
                case 23:
                    arrString = levelDes24.ToCharArray();
                    break;
                case 24:
                    arrString = levelDes25.ToCharArray();
                    break;
                case 25:
                    arrString = levelDes26.ToCharArray();
                    break;
                case 26:
                    arrString = levelDes27.ToCharArray();
                    break;
                case 27:
                    arrString = levelDes28.ToCharArray();
                    break;
                default:
                    arrString = levelDes1.ToCharArray();
                    break;
            }
            // At most one character is typed per frame, and any time past 0.02 s is dropped by
            // resetting to 0. At 60 fps (about 0.0167 s a frame) the timer first reaches 0.02 on
            // the second frame, so about 30 characters appear per second and a 90-character text
            // takes about 3 s.
            timer += Time.deltaTime;
            timerAnim += Time.deltaTime;
            if (timer >= 0.02f)
            {
                typedText += arrString[charIndex];
                lblDes.Text = typedText;
                charIndex++;
                timer = 0f;
            }
            // These checks run in order and the last one reached wins: timerAnim 0.10 gives tell2,
            // 0.18 gives tell3, and at 0.24 or more the frame shows tell2 and the cycle restarts,
            // so tell3 holds for about 0.08 s of each 0.24 s cycle.
            if (timerAnim >= 0.08f)
            {
                animSprite.SpriteName = "tell2";
            }
            if (timerAnim >= 0.16f)
            {
                animSprite.SpriteName = "tell3";
            }
            if (timerAnim >= 0.24f)
            {
                animSprite.SpriteName = "tell2";
                timerAnim = 0;
            }
        }
    }
}
