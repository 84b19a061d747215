/*
 * Runs an ID registration flow against a web API. The user enters an eight-character ID, get()
 * sends a WWW request, and WaitForRequest parses the JSON reply. It branches on the request id (1
 * ID check or register, 2 forgotten ID, 3 email registration, 4 device deletion) and on the
 * reply's "result" value. Panels, the close button and toasts are switched through Util.setactive
 * and Util.setnonactive. The fields inputMotionID, requestRegisterSentence, checkRegister,
 * afterreplaceflag, deleteposition and devicesInfo carry state between calls and decide follow-up
 * requests, such as the register request sent after an "exist" reply or after a deletion. A
 * successful email registration stores a PlayerPrefs flag and loads nextscene after a two-second
 * toast.
 */
using System;
using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

public class Manager_Motion : MonoBehaviour
{
    /// <summary>
    /// Scene loaded by toast("successregister") once its two-second wait ends.
    /// </summary>
    public string nextscene;

    public GameObject closebt;

    public GameObject obj_InputId;
    public InputField inputid_inputfield;
    public Text locatetext;
    public Text forgottext;
    public Text Enterbt_input;

    public GameObject obj_RegisterEmail;
    public InputField register_inputfield;
    public Text incaseyoutext;
    public Text registeremailtext;
    public Text registerbttext;

    public GameObject obj_ForgotId;
    public InputField forgot_inputfield;
    public Text forgottitle_text;
    public Text forgot_enter_bt_text;
    public Text forgotmotionidtext;

    public GameObject obj_ConnectInternet;
    public GameObject obj_RemoveDevice;
    public Text registereddevicetext;
    public Text maximumtext;
    public Text replacebttext;
    public Text reachedtext;
    public Sprite removedevice_yellowbt_image;
    public Sprite removedevice_whitebt_image;
    public GameObject obj_AddList01;
    public GameObject obj_AddList02;
    public GameObject obj_AddList03;
    public Image List01_image;
    public Image List02_image;
    public Image List03_image;

    public GameObject Toast;
    public Text toasttext;

    private string deviceUdid;
    private string deviceName;
    /// <summary>
    /// Set by replacebt and cleared by btn_close; while set, every parsed response hides the close
    /// button and the remove-device panel.
    /// </summary>
    private bool afterreplaceflag;
    /// <summary>
    /// Reset before each parsed reply is handled. It is set by an "exist" reply to request 1 or by
    /// any reply to request 4, and when set it makes WaitForRequest send requestRegisterSentence as
    /// request 1.
    /// </summary>
    private bool checkRegister;
    private string requestRegisterSentence;

    /// <summary>
    /// Rows 1 to 3 hold the devices from a maxNumOfDevices reply, and columns 1 to 4 hold their
    /// SEQ, UDID, UPDATE and TYPE; row 0 and column 0 are never written.
    /// </summary>
    private readonly string[,] devicesInfo = new string[4, 5];
    private readonly string basicUrl = "http://www.device-api.example/pen/";
    /// <summary>
    /// Kept after the ID check so email registration and device deletion can reuse it; cleared once
    /// the email request is sent.
    /// </summary>
    private string inputMotionID;
    public Text needinternetconnect_text;
    public Text retrybt_text;
    public GameObject successregisteremail_object;
    public Text successtext;

    private void Start()
    {
        Util.mobiletouch();
        Debug.Log(PlayerPrefs.GetInt(Pref.Joystick_Register));
        // Sent as the udid and type parameters of the register request.
        deviceUdid = SystemInfo.deviceUniqueIdentifier;
        deviceName = SystemInfo.deviceModel;
        checkRegister = false;
        afterreplaceflag = false;
        inputMotionID = string.Empty;
        requestRegisterSentence = string.Empty;
        localization();
    }

    private void localization()
    {
        Util.settext_fontsize(locatetext, "locateid");
        Util.settext_fontsize(forgottext, "forgotid");
        Util.settext_fontsize(Enterbt_input, "enter");
        Util.settext_fontsize(forgottitle_text, "forgottitle");
        Util.settext_fontsize(forgot_enter_bt_text, "enter");
        Util.settext_fontsize(forgotmotionidtext, "sendmotionidtext");
        Util.settext_fontsize(incaseyoutext, "incaseforgot");
        Util.settext_fontsize(registeremailtext, "registeremail");
        Util.settext_fontsize(registereddevicetext, "registereddevices");
        Util.settext_fontsize(maximumtext, "maximum");
        Util.settext_fontsize(replacebttext, "replace");
        Util.settext_fontsize(reachedtext, "reached");
        Util.settext_fontsize(needinternetconnect_text, "need_internet_connection");
        Util.settext_fontsize(retrybt_text, "retry");
        Util.settext_fontsize(successtext, "successregister");
        Util.settext_fontsize(registerbttext, "enter");
    }

    private void Update()
    {
        // The Escape key acts as the Android back button: it quits from the ID entry screen and
        // otherwise closes the remove-device or forgotten-ID panel.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (obj_InputId.activeSelf && Input.GetKeyUp(KeyCode.Escape))
            {
                Application.Quit();
            }
            if (obj_RemoveDevice.activeSelf && Input.GetKeyUp(KeyCode.Escape))
            {
                btn_close();
            }
            if (obj_ForgotId.activeSelf && Input.GetKeyUp(KeyCode.Escape))
            {
                btn_close();
            }
        }
    }

    public void retry_bt()
    {
        // internetReachability only reports whether a network is available, so a request can still
        // fail later and reopen this panel from WaitForRequest.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            Util.setnonactive(obj_ConnectInternet);
        }
        else
        {
            StartCoroutine(toast("internettoast"));
        }
    }

    public void enter_in_inputId()
    {
        inputMotionID = inputid_inputfield.text;
        // Exactly eight characters are required, so "ABCD1234" passes while "ABC123" only shows
        // the invalid toast; a rejected entry stays in the field for editing.
        if (inputMotionID == null || inputMotionID.Length != 8)
        {
            StartCoroutine(toast("invaild"));
            return;
        }
        inputid_inputfield.text = string.Empty;
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // The register URL is prepared now, but the first request only checks the ID;
            // WaitForRequest sends the stored URL when the reply is "exist".
            requestRegisterSentence = getRegisterMotionID_Sentence(inputMotionID);
            get(1, getIsExistMotionID_Sentence(inputMotionID));
        }
        else
        {
            Util.setactive(obj_ConnectInternet);
        }
    }

    public void btn_close()
    {
        Util.setactive(obj_InputId);
        afterreplaceflag = false;
        if (obj_ForgotId.activeSelf)
        {
            forgot_inputfield.text = string.Empty;
            Util.setnonactive(obj_ForgotId);
        }
        else if (obj_RemoveDevice.activeSelf)
        {
            // Clearing the selection makes replacebt do nothing until a row is picked again.
            deleteposition = 0;
            resetcolor();
            Util.setnonactive(obj_RemoveDevice);
        }
        Util.setnonactive(closebt);
    }

    public void forgotId_to_InputId()
    {
        // Opens the forgotten-ID panel with its close button only when a network is reachable.
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            inputid_inputfield.text = string.Empty;
            Util.setactive(closebt);
            Util.setactive(obj_ForgotId);
            Util.setnonactive(obj_InputId);
        }
        else
        {
            Util.setactive(obj_ConnectInternet);
        }
    }

    public void enter_in_ForgotId()
    {
        // The field is cleared whether or not the email is valid; when offline, the request fails
        // and WaitForRequest shows the connection panel.
        var email = forgot_inputfield.text;
        forgot_inputfield.text = string.Empty;
        if (Util.IsEmail(email))
        {
            get(2, getForgot_Sentence(email));
        }
        else
        {
            StartCoroutine(toast("noemail"));
        }
    }

    public void enter_in_registerEmail()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            var email = register_inputfield.text;
            register_inputfield.text = string.Empty;
            if (email.CompareTo(string.Empty) != 0)
            {
                if (Util.IsEmail(email))
                {
                    get(3, getRegisterEmail_Sentence(inputMotionID, email));
                    // The URL already holds the ID, so clearing it here does not affect the
                    // request just started.
                    inputMotionID = string.Empty;
                }
                else
                {
                    StartCoroutine(toast("noemail"));
                }
            }
            else
            {
                Debug.Log("Input Text is Empty!, Check Please!!");
            }
        }
        else
        {
            Util.setactive(obj_ConnectInternet);
        }
    }

    /// <summary>
    /// Shows the toast with text chosen by key for two seconds, then hides it. A type containing
    /// "__" is used as the key itself, and an unknown type keeps the previous text. For
    /// "successregister" the success object is shown instead, and nextscene loads after the wait.
    /// </summary>
    private IEnumerator toast(string type)
    {
        Util.setactive(Toast);
        if (type == "invaild")
        {
            Util.settext_fontsize(toasttext, "invalid");
        }
        else if (type == "noregisteremail")
        {
            Util.settext_fontsize(toasttext, "notregister");
        }
        else if (type == "sendtoemail")
        {
            Util.settext_fontsize(toasttext, "toast_sendtoemail");
        }
        else if (type == "successregister")
        {
            Util.setnonactive(Toast);
            Util.setactive(successregisteremail_object);
        }
        else if (type == "noemail")
        {
            Util.settext_fontsize(toasttext, "noemail");
        }
        else if (type == "internettoast")
        {
            Util.settext_fontsize(toasttext, "internettoast");
        }
        else if (type.Contains("__"))
        {
            Util.settext_fontsize(toasttext, type);
        }
        yield return new WaitForSeconds(2);
        if (type == "successregister")
        {
            Application.LoadLevel(nextscene);
        }
        Util.setnonactive(Toast);
    }

    public void get(int id, string url)
    {
        Debug.Log(url);
        // The WWW request starts when constructed; id tells WaitForRequest how to handle the
        // reply.
        var www = new WWW(url);
        StartCoroutine(WaitForRequest(id, www));
    }

    private IEnumerator WaitForRequest(int id, WWW www)
    {
        yield return www;
        // Subscribers get the raw response for every id before any parsing, failed requests
        // included.
        if (OnHttpRequest != null)
        {
            OnHttpRequest(id, www);
        }

        Debug.Log("Result : " + www.text);
        JsonData getData = null;
        try
        {
            if (string.IsNullOrEmpty(www.error)) getData = JsonMapper.ToObject(www.text);
        }
        catch (JsonException)
        {
        }
        if (getData == null || !getData.ContainsKey("result"))
        {
            www.Dispose();
            Util.setactive(obj_ConnectInternet);
            yield break;
        }
        checkRegister = false;
        switch (id)
        {
            case 1:
                // "ok" moves on to the email panel, "exist" triggers the register request,
                // "maxNumOfDevices" lists the registered devices, and "noexist" or any other value
                // shows the invalid toast.
                if (getData["result"].ToString().CompareTo("ok") == 0)
                {
                    Debug.Log("MotionID Registered!");
                    Util.setnonactive(obj_InputId);
                    Util.setactive(obj_RegisterEmail);
                }
                else if (getData["result"].ToString().CompareTo("exist") == 0)
                {
                    Debug.Log("MotionID is existed in server");
                    checkRegister = true;
                }
                else if (getData["result"].ToString().CompareTo("noexist") == 0)
                {
                    StartCoroutine(toast("invaild"));
                }
                else if (getData["result"].ToString().CompareTo("maxNumOfDevices") == 0)
                {
                    Debug.Log("Max NumofDevices!");
                    Util.setnonactive(obj_InputId);
                    Util.setactive(obj_RemoveDevice);
                    Util.setactive(closebt);
                    // GameObject.Find only finds active objects, so these lookups come after
                    // obj_RemoveDevice is activated.
                    var registeredDevice1_obj = GameObject.Find("Text_DeviceName01");
                    var registeredDate1_obj = GameObject.Find("Text_DeviceDate01");
                    var registeredDevice2_obj = GameObject.Find("Text_DeviceName02");
                    var registeredDate2_obj = GameObject.Find("Text_DeviceDate02");
                    var registeredDevice3_obj = GameObject.Find("Text_DeviceName03");
                    var registeredDate3_obj = GameObject.Find("Text_DeviceDate03");
                    // Entry i of the "0" array fills row i + 1, so the first device lands in row 1
                    // and matches list position 1 in clickremovebt.
                    for (var i = 0; i < getData["0"].Count; i++)
                    {
                        devicesInfo[i + 1, 1] = getData["0"][i]["SEQ"].ToString();
                        devicesInfo[i + 1, 2] = getData["0"][i]["UDID"].ToString();
                        devicesInfo[i + 1, 3] = getData["0"][i]["UPDATE"].ToString();
                        devicesInfo[i+1, 4] = getData["0"][i]["TYPE"].ToString();
                        Debug.Log(devicesInfo[i+1, 1] + devicesInfo[i+1, 2] + devicesInfo[i + 1, 3] + devicesInfo[i + 1, 4]);
                    }
                    registeredDevice1_obj.GetComponent<Text>().text = devicesInfo[1, 4];
                    // Only the text before the first space of UPDATE is shown.
                    registeredDate1_obj.GetComponent<Text>().text = devicesInfo[1, 3].Split(' ')[0];
                    registeredDevice2_obj.GetComponent<Text>().text = devicesInfo[2, 4];
                    registeredDate2_obj.GetComponent<Text>().text = devicesInfo[2, 3].Split(' ')[0];
                    registeredDevice3_obj.GetComponent<Text>().text = devicesInfo[3, 4];
                    registeredDate3_obj.GetComponent<Text>().text = devicesInfo[3, 3].Split(' ')[0];
                }
                else
                {
                    Debug.Log("Please Check MotionID One more !");
                    StartCoroutine(toast("invaild"));
                }
                break;
            case 2:
                if (getData["result"].ToString().CompareTo("ok") == 0)
                {
                    Debug.Log("Check your EmailBox!");
                    StartCoroutine(toast("sendtoemail"));
                    Util.setnonactive(obj_ForgotId);
                    Util.setactive(obj_InputId);
                }
                else
                {
                    Debug.Log("No Registered Email, Check Please !!");
                    StartCoroutine(toast("noregisteremail"));
                }
                break;
            case 3:
                // Only "ok" is handled; any other result gives no feedback.
                if (getData["result"].ToString().CompareTo("ok") == 0)
                {
                    Debug.Log("Registered Your Email! Success!");
                    PlayerPrefs.SetInt(Pref.Joystick_Register, 1);
                    StartCoroutine(toast("successregister"));
                }
                break;
            case 4:
                // Any reply carrying a result field, whatever its value, leads to the stored
                // register request.
                checkRegister = true;
                break;
            default:
                break;
        }

        www.Dispose();
        // After a deletion this chains request 4 into request 1, whose "ok" reply then opens the
        // email panel.
        if (checkRegister)
        {
            get(1, requestRegisterSentence);
        }
        if (afterreplaceflag)
        {
            Util.setnonactive(closebt);
            Util.setnonactive(obj_RemoveDevice);
        }
    }

    public delegate void HttpRequestDelegate(int id, WWW www);

    /// <summary>
    /// Raised from WaitForRequest with the request id and response, before this component's own
    /// handling.
    /// </summary>
    public event HttpRequestDelegate OnHttpRequest;

    public void clickremovebt(int position)
    {
        // Positions 1 to 3 select a list row and the matching devicesInfo row, and only that row
        // is highlighted; other values are ignored.
        switch (position)
        {
            case 1:
                deleteposition = 1;
                resetcolor();
                List01_image.sprite = removedevice_yellowbt_image;
                break;
            case 2:
                deleteposition = 2;
                resetcolor();
                List02_image.sprite = removedevice_yellowbt_image;
                break;
            case 3:
                deleteposition = 3;
                resetcolor();
                List03_image.sprite = removedevice_yellowbt_image;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 0 means no device is selected; 1 to 3 index rows of devicesInfo.
    /// </summary>
    public int deleteposition;

    public void replacebt()
    {
        if (deleteposition != 0)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                afterreplaceflag = true;
                Util.setnonactive(closebt);
                Util.setnonactive(obj_RemoveDevice);
                // The email panel is shown before the delete reply arrives; int.Parse on the
                // chosen row's SEQ throws if that value is not an integer.
                Util.setactive(obj_RegisterEmail);
                get(4, getDeleteDevice_Sentence(inputMotionID, int.Parse(devicesInfo[deleteposition, 1])));
                // Setting this after get is enough, because the reply, and with it the follow-up
                // request, arrives in a later frame.
                requestRegisterSentence = getRegisterMotionID_Sentence(inputMotionID);
            }
            else
            {
                Util.setactive(obj_ConnectInternet);
            }

        }
    }

    private void resetcolor()
    {
        List01_image.sprite = removedevice_whitebt_image;
        List02_image.sprite = removedevice_whitebt_image;
        List03_image.sprite = removedevice_whitebt_image;
    }

    public string getIsExistMotionID_Sentence(string pSerialNum)
    {
        var sentence = basicUrl + "check_n_exist.php?serial=" + pSerialNum;
        // EscapeUriString escapes the whole URL but leaves characters such as & and = untouched,
        // so they are not escaped inside the values.
        return Uri.EscapeUriString(sentence);
    }

    public string getRegisterMotionID_Sentence(string pSerialNum)
    {
        // A device model with spaces still gives a valid URL, since the spaces become %20.
        var sentence = basicUrl + "check_n_register.php?udid=" + deviceUdid + "&serial=" + pSerialNum + "&type=" + deviceName;
        return Uri.EscapeUriString(sentence);
    }

    public string getRegisterEmail_Sentence(string pSerialNum, string pEmail)
    {
        // Each value is escaped on its own, so a "+" or "@" in the email becomes %2B or %40 and
        // cannot break the query.
        return basicUrl + "register_email.php?serial=" + Uri.EscapeDataString(pSerialNum) + "&email=" + Uri.EscapeDataString(pEmail);
    }

    public string getForgot_Sentence(string pEmail)
    {
        return basicUrl + "foget_serial.php?email=" + Uri.EscapeDataString(pEmail);
    }

    public string getDeleteDevice_Sentence(string pSerialNum, int pSeq)
    {
        var sentence = basicUrl + "delete_device.php?serial=" + pSerialNum + "&num=" + pSeq;
        return Uri.EscapeUriString(sentence);
    }
}
