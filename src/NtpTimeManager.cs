/*
 * Fetches network time over UDP from an NTP server and runs daily-ticket and refresh bookkeeping
 * on it. A sync entry point resets state and starts two things: a background thread that sends one
 * 48-byte request and blocks on the reply, and a coroutine that polls the thread's running flag
 * each frame. When the thread ends, the coroutine decodes the reply's transmit timestamp and lets
 * a subclass override it. Depending on which check flags are set, it then saves the time through
 * abstract hooks, feeds GetNow's waiting coroutine, or computes the next ticket payout kept in
 * player prefs. Registered callbacks run once on completion and are then cleared.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
public abstract class NtpTimeManager : ExtendedMonoBehaviour
{

    [HideInInspector]
    public delegate void EventCallback();

    private int  iMonth;
    private int  iYear;
    private int  iDay;
    private int  iHour;
    private DateTime ntpDate; // ntpから取得した時刻
    private float rcvAppDate; // ntpを取得時のアプリ内時刻

    private IPEndPoint ipAny;
    private UdpClient sock;
    private Thread thread;
    /// <summary>
    /// Set true before the request thread starts and false when it ends either way; WaitForRequest
    /// spins on it across threads, hence volatile.
    /// </summary>
    private volatile bool threadRunning;
    private byte[] rcvData;

    /// <summary>
    /// Set by the request thread only when its own send or receive fails; completion then reports
    /// DataComplete false and decoding is skipped.
    /// </summary>
    private bool bThredEnd;


    //チケットの支払い時間を定義する
    const int iTicketPayTime = 5;

    /// <summary>
    /// TicketCheck and TimerCheck choose which follow-up WaitForRequest runs after decoding; each
    /// is cleared once handled.
    /// </summary>
    volatile bool TicketCheck;
    volatile bool TimerCheck;
    volatile bool DataComplete;

    //交通系で最初に起動した時間より引く
    bool isLoginInFirstKidouDate;
    DateTime nextTicketPayDate = new DateTime(1900, 1, 1, 1, 1, 1);
    /// <summary>
    /// Stays true only when no payout time was saved before this run; passed on to UserLogin.
    /// </summary>
    bool isTheFirstTime = true;

    //問い合わせる時刻サーバー（起動時・テストではローカルの NTP サーバーに向ける。元は "ntp.jst.mfeed.ad.jp" の 123 番）
    public static string NtpHost = "127.0.0.1";
    public static int NtpPort = 123;
    protected NtpTimeManager(){
    }

    //Start～Wait間に登録し、完了時に実行する
    public EventCallback Evcallbacks = () => { return; };

    //EventListを空にする
    public void DeleteEventCallback()
    {
        // RemoveAll with the list as both arguments strips every entry, including the initial
        // empty lambda, and leaves null, which is why CompleteRequestData checks for null.
        Evcallbacks = Delegate.RemoveAll(Evcallbacks, Evcallbacks) as EventCallback;
    }

    public void AddEventCallback(EventCallback callback)
    {
        // Clearing first keeps only the most recent callback rather than a chain.
        DeleteEventCallback();
        Evcallbacks += callback;
    }

    public bool GetDataComplete { get { return DataComplete; } }

    void OnApplicationQuit()
    {
        ClearRequestData();
    }


    // インスペクター経由実行
    public void SyncDate(EventCallback callback)
    {
        AddEventCallback(callback);
        TicketCheck = true;
        StartRequestData();
    }
    public void SyncDate()
    {
        DeleteEventCallback();
        TicketCheck = true;
        StartRequestData();
    }

    // 外部経由で実行
    protected void RefreshTimer()
    {
        DeleteEventCallback();
        TimerCheck = true;
        StartRequestData();
    }

    //リクエストクリア
    private void ClearRequestData()
    {
        DataComplete = false;
        bThredEnd = false;

        if (thread != null)
        {
            //thread.Abort(); // .NET では使えない（PlatformNotSupportedException）：待ち中の受信は下の sock.Close で終わる
            thread = null;
        }
        if (sock != null)
        {
            // Closing the socket makes a receive still blocked in an older request thread throw,
            // so that thread falls into its catch and exits.
            sock.Close();
        }
    }


    //リクエスト開始
    private void StartRequestData()
    {
        // Resets flags and closes any previous socket before the new thread replaces the thread
        // field, which the old thread's catch compares against.
        ClearRequestData();

        threadRunning = true;
        thread = new Thread(Request);
        thread.IsBackground = true;
        thread.Start();
        StopCoroutine(WaitForRequest());
        StartCoroutine(WaitForRequest());
    }

    //リクエスト完了
    private void CompleteRequestData()
    { 
        // A failed request still completes and runs the callbacks; callers tell the cases apart
        // through GetDataComplete.
        DataComplete = !bThredEnd;
        if (Evcallbacks != null)
        {
            Evcallbacks();
            DeleteEventCallback();
        }
    }

    //リクエスト
    private void Request()
    {
        string host = NtpHost;
        try
        {
            var r = Dns.GetHostEntry(host);
            IPAddress ipAddr;
            // The socket's address family follows the first address the host resolves to.
            if(IPAddress.TryParse(r.AddressList[0].ToString(), out ipAddr))
            {
                switch (ipAddr.AddressFamily)
                {
                    case AddressFamily.InterNetwork:
                        ipAny = new IPEndPoint(IPAddress.Any, 123);
                        sock = new UdpClient();
                        break;
                    case AddressFamily.InterNetworkV6:
                        ipAny = new IPEndPoint(IPAddress.IPv6Any, 123);
                        sock = new UdpClient(AddressFamily.InterNetworkV6);
                        break;
                    default:
                        ipAny = new IPEndPoint(IPAddress.Any, 123);
                        break;
                }
            }
        
            var sendData = new byte[48];
            // The first byte of the NTP header holds the leap, version and mode fields for a
            // client request; the other 47 bytes stay zero.
            sendData[0] = 0x0B;

            sock.Send(sendData,sendData.Length, host, NtpPort);
            // Blocks this background thread until a datagram arrives or ClearRequestData closes
            // the socket; Receive overwrites ipAny with the sender.
            rcvData = sock.Receive(ref ipAny);
        }
        catch 
        {
            //次のリクエストに替わって終わったスレッドは、その待ちを終わらせない
            if (thread != Thread.CurrentThread)
            {
                return;
            }
            bThredEnd = true;
            Debug.Log("通信してから立ち上げてね");
            threadRunning = false;
            return;
        }
        
        threadRunning = false;

    }

    //ループ待ち
    IEnumerator WaitForRequest()
    { 
        //スレッドが実行中かどうか
        while (threadRunning)
        {
            yield return 0;
        }

        //通信できなかった：取れなかったまま完了を知らせる
        if (bThredEnd)
        {
            CompleteRequestData();
            yield break;
        }

        // Anchors the network time to the app's real-time clock so DateTime can advance it without
        // another request.
        rcvAppDate = Time.realtimeSinceStartup;

        ntpDate = new DateTime(1900, 1, 1);

        // Bytes 40 to 47 are the transmit timestamp, 32-bit seconds then 32-bit fraction,
        // big-endian; each group is reversed so BitConverter reads it on a little-endian host.
        var byteArray = new byte[] { rcvData[43], rcvData[42], rcvData[41], rcvData[40]};
        double high = BitConverter.ToUInt32(byteArray, 0);

        byteArray = new byte[] { rcvData[47], rcvData[46], rcvData[45], rcvData[44] };
        double low = BitConverter.ToUInt32(byteArray, 0);

        // Seconds plus the fraction over the 32-bit maximum, added to the NTP epoch; e.g. high
        // 3600 and low 0x80000000 give one hour and about 0.5 s past it. The result is UTC until
        // converted to local time.
        ntpDate = ntpDate.AddSeconds(high + (low / (0xFFFFFFFF)));
        ntpDate = ntpDate.ToLocalTime();

        DateTime? debugtime = SetDebugDate();

        if (debugtime != null) 
        {
            // A non-null value from the subclass replaces the network time for every later step.
            ntpDate = debugtime.Value;
        }


        //現在時刻だけ
        iHour = DateTime.Hour;
        iMonth = DateTime.Month;
        iYear = DateTime.Year;
        iDay = DateTime.Day;

        if (TimerCheck == true)
        {
            SaveRefreshDate(DateTime);

            // Setting this ends _GetNow's polling loop.
            mNewTimer = DateTime;
            TimerCheck = false;
        }

        if (TicketCheck == true)
        {
            SaveCurrentDate(DateTime);
            getTicket();
            TicketCheck = false;
        }

        CompleteRequestData();
    }
    public abstract void SaveCurrentDate(DateTime DT);
    public abstract void SaveRefreshDate(DateTime DT);
    public abstract DateTime? SetDebugDate();
    public abstract void UserLogin(bool isContinueDate , bool isTheFirstTime );

    //インターネット時刻
    public DateTime DateTime { get { return ntpDate.AddSeconds(Time.realtimeSinceStartup - rcvAppDate); } }

    void getTicket()
    {
        // Seeds the stored payout and first-launch keys on a first run before chkDateTime parses
        // them.
        initNtpSaveData();

        //日付を跨いだらチケットを配布する。 日付を跨いでない場合はスルー
        if (chkDateTime())
        {
            PPManager.instance.SetInt("Ntp.iBeforeYear", iYear);
            PPManager.instance.SetInt("Ntp.iBeforeMonth", iMonth);
            PPManager.instance.SetInt("Ntp.iBeforeDay", iDay);

            // tsDiffDay compares calendar days only; tsDiffNow keeps the time of day and decides
            // whether the login counts as consecutive.
            TimeSpan tsDiffDay = (ntpDate.Date - nextTicketPayDate.Date);
            TimeSpan tsDiffNow = (ntpDate - nextTicketPayDate);

            //チケットの支払い日時を更新する
            // 1日のズレ
            if(tsDiffDay.Days >= 1)
            {
                // A day or more behind, so rebase to the next 05:00: at 03:00 it becomes today
                // 05:00, at 14:00 tomorrow 05:00.
                if (iHour >= 0 && iHour < 5)
                {
                    nextTicketPayDate = new DateTime(iYear, iMonth, iDay, iTicketPayTime, 0, 0);
                }
                else
                {
                    nextTicketPayDate = new DateTime(iYear, iMonth, iDay, iTicketPayTime, 0, 0);
                    nextTicketPayDate = nextTicketPayDate.AddDays(1);
                }

            }
            else if (isLoginInFirstKidouDate)
            {
                // First-launch case from chkDateTime: the payout moves to today 05:00 and the flag
                // is consumed.
                isLoginInFirstKidouDate = false;
                nextTicketPayDate = new DateTime(iYear, iMonth, iDay, iTicketPayTime, 0, 0);
            }
            else
            {
                // Otherwise step the payout exactly one day forward.
                nextTicketPayDate = nextTicketPayDate.AddDays(1);
            }

            Debug.Log("--- nextTicketPayDate is : " + nextTicketPayDate + " ---");

            SaveString("Ntp.iTicketPayData", nextTicketPayDate.ToString());

            chkContinuityLogin(tsDiffNow);
        }
    }

    bool chkDateTime()
    {
        DateTime iFirstKidouDate = DateTime.Parse(PlayerPrefs.GetString("Ntp.iFirstInstallTimer"));

        //チケットは0時間～5時間の間は取得することが出来ないため、ゲームを起動した時間を基準にチケットの配布を実施する
        if (iDay == PPManager.instance.GetInt("Ntp.iBeforeDay",0) && iFirstKidouDate.Hour >= 0 && iFirstKidouDate.Hour < 5)
        {
            iFirstKidouDate = new DateTime(iYear, iMonth, iDay, iTicketPayTime , 0, 0);

            SaveString("Ntp.iFirstInstallTimer", iFirstKidouDate.ToString());

            Debug.Log("--- iFirstKidouDate 01 : " + iFirstKidouDate + " ---");

            isLoginInFirstKidouDate = true;
            return true;
        }

        //チケット支払い日時を取得する
        nextTicketPayDate = DateTime.Parse(PlayerPrefs.GetString("Ntp.iTicketPayData"));
        // The payout is due once network time reaches or passes the stored payout time.
        if ((ntpDate - nextTicketPayDate).TotalHours >= 0)
        {
            return true;
        }

        return false;
    }

    //第一日付のチェック
    void initNtpSaveData()
    {
        if (!PlayerPrefs.HasKey("Ntp.iTicketPayData"))
        {
            nextTicketPayDate = new DateTime(iYear, iMonth, iDay, iTicketPayTime, 0, 0);
            SaveString("Ntp.iTicketPayData", nextTicketPayDate.ToString());
        }
        else
        {
            isTheFirstTime = false;
        }

        if (!PlayerPrefs.HasKey("Ntp.iFirstInstallTimer"))
        {
            SaveString("Ntp.iFirstInstallTimer", DateTime.ToString());
            PPManager.instance.SetInt("Ntp.iBeforeDay", iDay);
        }
    }

    public void SaveString(string key, string value)
    {
        PPManager.instance.SetString(key, value);
    }

    void chkContinuityLogin(TimeSpan targetTSDiffDay)
    {
        // TimeSpan.Days truncates toward zero, so 23 h past the payout time gives 0 and counts as
        // continuous, while 25 h gives 1 and does not.
        if (targetTSDiffDay.Days == 0)
        {
            UserLogin(true, isTheFirstTime);
        }
        if (targetTSDiffDay.Days != 0)
        {
            UserLogin(false, isTheFirstTime);
        }
    }

    bool bSyncing;
    DateTime? mNewTimer;
    /// <summary>
    /// Seconds, summed from Time.deltaTime, before _GetNow gives up and returns null.
    /// </summary>
    const float fTimeLimit = 10;
    public void GetNow(System.Action<DateTime?> ActionDateTimeReturn, bool WantToWait = false)
    {
        // No network: the callback gets null at once and no request starts.
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            ActionDateTimeReturn(null);
            return;
        }
        //コルーチンで処理をして終わったら次の処理しか実行しない処理
        StartCoroutine(_GetNow(ActionDateTimeReturn, WantToWait));
    }

    IEnumerator _GetNow(System.Action<DateTime?> ActionDateTimeReturn, bool WantToWait = false)
    {
        if (bSyncing)
        {
            // A refresh is already being awaited, so this call ends without invoking its callback.
            yield break;
        }
        mNewTimer = null;
        bSyncing = true;
        // Starts a TimerCheck request; only a decoded reply sets mNewTimer, so a failed request
        // ends this loop by timeout.
        RefreshTimer();
        float time = 0f;
        while (mNewTimer == null)
        {
            time += Time.deltaTime;
            if (time > fTimeLimit)
            {
                bSyncing = false;
                ActionDateTimeReturn(null);
                yield break;
            }
            yield return 0;
        }
        bSyncing = false;
        if (mNewTimer != null)
        {
            if(time < 1 && WantToWait)
            {
                // With WantToWait, a reply that came in under a second is held back half a second
                // before the callback.
                yield return new WaitForSeconds(0.5f);
            }
            ActionDateTimeReturn(mNewTimer.Value);
        }
    }
}
