/*
 * Opens the device mail app with a prefilled message. The body adds device model, OS, app version
 * and language. Subject and body are URL-escaped into a mailto link, and for 1.5 seconds after
 * each send further taps do nothing.
 */
using System;
using UnityEngine;

public class MailOpen : MonoBehaviour
{
    [SerializeField]
    private string SEND_ADRESS;         // 送信先
    [SerializeField]
    private string VER;

    public string title_text;
    public string top_text;

    public string caution_text;

    private float cooltime;
    private const string NEW_LINE = "\n";             // 改行記号
    
    void Start()
    {

    }

    void Update()
    {
        // The cooldown counts down to zero.
        if(cooltime>0){
            cooltime-=Time.deltaTime;

            if(cooltime<0f)cooltime = 0f;
        }
    }

    /// <summary>
    /// ボタンをクリックでメール起動処理
    /// </summary>
    public void OpenMailer()
    {
        if(cooltime>0){
        return;
        }

        string subject = title_text;
        string body = top_text + NEW_LINE + NEW_LINE + NEW_LINE;
        body += caution_text + NEW_LINE + NEW_LINE;
        body += "Device   : " + SystemInfo.deviceModel + NEW_LINE;
        body += "OS       : " + SystemInfo.operatingSystem + NEW_LINE;// OS
        body += "Ver      : " + VER + NEW_LINE;
        body += "Language : " + Application.systemLanguage.ToString() + NEW_LINE;

        // Escaping turns line breaks, spaces and '&' into percent codes, so the mailto query keeps
        // its subject and body apart.
        body   = Uri.EscapeDataString(body);                                // メール本文URLエンコード
        subject  = Uri.EscapeDataString(subject);                            // メール件名URLエンコード
        Application.OpenURL("mailto:" + SEND_ADRESS + "?subject=" + subject + "&body=" + body);
        // The cooldown restarts after each opened mail.
        cooltime = 1.5f;
    }
}
