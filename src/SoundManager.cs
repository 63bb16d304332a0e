/*
 * Plays music and one-shot effects through this object's AudioSource, and calls Android ad code on
 * the current activity. It survives scene loads and exposes itself as Instance. The string-taking
 * methods record results: AdsIDPaySuccess sets the ad mode GGInt, and GGClose1 stamps GGTime.
 * AllGGTimeChaPin and AllGGTimeShipin request an ad only once the mode's interval has passed since
 * that stamp. Returning from the background after at least 10 seconds triggers the interstitial
 * check.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [HideInInspector]
    public AudioSource audio_source;

    public AudioClip first_gameplay_sound;

    public AudioClip second_gameplay_sound;

    public AudioClip PickupItemSound;
    public AudioClip Spinerroataion;

    public AudioClip button_sound_clip;

    public AudioClip EatingSound;

    public AudioClip DrinkingSound;

    public AudioClip SparkSound;

    void Awake()
    {
        // Needs an AudioSource on the same object. The music methods use Instance's source, while
        // the one-shot methods use this one.
        audio_source = GetComponent<AudioSource>();
    }

    public static SoundManager Instance { get; set; }
   public static string GGInt;

   /// <summary>
   /// Reward callback stored by androidGGshipin and invoked with true from GGSuccess.
   /// </summary>
   public System.Action<bool> isGG;
   //设置广告是不是真正激励
   public static bool GGIsReward;
   public static bool isFrist;

   /// <summary>
   /// Seconds spent in the background, taken from realtimeSinceStartup, which keeps advancing while
   /// the app is paused.
   /// </summary>
   private static float pauseContinueTime;

   // 暂停的时间
   private static float prePauseTime;
   public static float StartGameTime;


   public static bool isSettingFrist;

   // 广告 定时显示时间--对齐设置插屏广告的时间和视频广告的时间
   public static float GGTime;
   // 调用广告函数间隔时间
   public static float GGRepeat;

    public void Start1() {
        // "0" matches no mode, so no interval check passes until AdsIDPaySuccess stores one.
        GGInt = "0";
        GGIsReward = false;
        isFrist = true;
        isSettingFrist = true;
        Debug.Log("挂载脚本" + gameObject.name);
        androidAllgetInt();
    }

    void OnApplicationPause(bool pauseStatus) {
        if (pauseStatus) {
            // 记录暂停时间
            prePauseTime = Time.realtimeSinceStartup;
            Debug.Log("进入后台的时间"+prePauseTime);
        } else {
            // Example: paused at 50 s and resumed at 63 s gives 13 s, which is at least 10, so
            // with a mode set AllGGTimeChaPin is tried.
            pauseContinueTime = Time.realtimeSinceStartup - prePauseTime;
            Debug.Log("回到游戏的时间" + Time.realtimeSinceStartup);
            Debug.Log("后台总停留时间" + pauseContinueTime);
            if (GGInt == "1" || GGInt == "2" || GGInt == "3")
            {
                if (pauseContinueTime >= 10)
                {
                    AllGGTimeChaPin();
                }
            }

        }
    }




    // 激励广告-初始化广告数据&展示广告
    public void androidGGinit() {
        GGIsReward = false;
        //调用广告
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // UnityPlayer's currentActivity is the running Android activity, and Call invokes its
        // method by name.
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("GGinit");
    }

    // 激励广告-初始化广告数据 -开始请求广告
    public void androidAllgetInt(){
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("AllgetInt");
    }

  

    public void androidToast(){
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Toast");
    }

    // 激励广告--展示广告
    public void androidGGshipin(string id, System.Action<bool> iscall){
        // Stores the callback and marks the next GGSuccess as rewarded; id is passed on to the
        // activity's GGShiPin.
        isGG = iscall;
        GGIsReward = true;
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用广告
        jo.Call("GGShiPin",id);
    }


    // 返回计费数值
    public void JifeiIDSuccess (string msg) {
        Debug.Log("计费取值" + msg);
    }

    // 返回测试数值
    public void CeshiIDSuccess (string msg) {
        Debug.Log("测试取值" + msg);
    }

    // 广告是什么
    public void AdsIDPaySuccess (string msg) {
        Debug.Log("广告取值" + msg);
        // This string is the mode read by OnApplicationPause and both interval checks.
        SoundManager.GGInt = msg;
        Debug.Log("广告实际取值" + SoundManager.GGInt);
    }

    //广告奖励发放-接受回调
    public void GGSuccess (string msg) {
        Debug.Log("点击安装成功" + msg);
        // GGIsReward is set by androidGGshipin and cleared by androidGGinit and androidShipin, so
        // only a rewarded video calls the reward callback.
        if (GGIsReward)
        {
            isGG(true);
        }
        else {
            Debug.Log("视频不奖励");
        }
    }

    //广告奖励发放-接受回调
    public void GGClose (string msg) {
        Debug.Log("点击关闭成功激励" + msg);
        if (SoundManager.GGInt == "1")
        {
            StartGameTime = Time.realtimeSinceStartup;
        }
    }

  // 激励广告-初始化广告数据&展示广告
    public void androidShipin(){
        //改变状态变量
        GGIsReward = false;
        // Makes the same GGinit call as androidGGinit after clearing GGIsReward.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        //调用广告
        jo.Call("GGinit");
    }

    // 全都插屏-根据服务器上获取的属性不同，广告展示时间不同--（插屏）
   public void AllGGTimeChaPin(){
       Debug.Log("设置所有插屏广告时间");
       if (SoundManager.GGInt == "1")
        {
            // A GGTime of 0 means no ad has closed yet, so this passes at once. Otherwise mode 1
            // needs over 120 s since the last close, mode 2 over 30 s and mode 3 over 15 s.
            if (GGTime == 0 || ((Time.realtimeSinceStartup - GGTime) > 120))
            {
                // GGRepeat refuses requests within 2 s of the last one. Example in mode 2 with
                // GGTime 100: at 125 the 30 s gate fails, at 131 it passes, and a call at 132 is
                // refused here.
                if (GGRepeat == 0 || ((Time.realtimeSinceStartup - GGRepeat) > 2))
                {
                    GGRepeat = Time.realtimeSinceStartup;
                    androidGGinit();
                }
                else {
                    Debug.Log("广告重复调用");
                }
            }
        }
        else if (SoundManager.GGInt == "2")
        {
            if (GGTime == 0 || ((Time.realtimeSinceStartup - GGTime) > 30))
            {
                if (GGRepeat == 0 || ((Time.realtimeSinceStartup - GGRepeat) > 2))
                {
                    GGRepeat = Time.realtimeSinceStartup;
                    androidGGinit();
                }
                else {
                    Debug.Log("广告重复调用");
                }
            }
        }
        else if (SoundManager.GGInt == "3")
        {
            if (GGTime == 0 || ((Time.realtimeSinceStartup - GGTime) > 15))
            {
                if (GGRepeat == 0 || ((Time.realtimeSinceStartup - GGRepeat) > 2))
                {
                    GGRepeat = Time.realtimeSinceStartup;
                    androidGGinit();
                }
                else {
                    Debug.Log("广告重复调用");
                }     
            }
        }
    }

    // 全都视频-根据服务器上获取的属性不同，广告展示时间不同-视频
    // 需要播放视频广告
    public void AllGGTimeShipin() {
        Debug.Log("设置所有视频广告时间");
        if (SoundManager.GGInt == "1")
        {
            // Same gates and timings as AllGGTimeChaPin, but the request goes through
            // androidShipin.
            if (GGTime == 0 || ((Time.realtimeSinceStartup - GGTime) > 120))
            {
                if (GGRepeat == 0 || ((Time.realtimeSinceStartup - GGRepeat) > 2))
                {
                    GGRepeat = Time.realtimeSinceStartup;
                    androidShipin();
                }
                else {
                    Debug.Log("广告重复调用");
                }
            }
        }
        else if (SoundManager.GGInt == "2")
        {
            if (GGTime == 0 || ((Time.realtimeSinceStartup - GGTime) > 30))
            {
                if (GGRepeat == 0 || ((Time.realtimeSinceStartup - GGRepeat) > 2))
                {
                    GGRepeat = Time.realtimeSinceStartup;
                    androidShipin();
                }
                else {
                    Debug.Log("广告重复调用");
                }
            }
        }
        else if (SoundManager.GGInt == "3")
        {
            if (GGTime == 0 || ((Time.realtimeSinceStartup - GGTime) > 15))
            {
                if (GGRepeat == 0 || ((Time.realtimeSinceStartup - GGRepeat) > 2))
                {
                    GGRepeat = Time.realtimeSinceStartup;
                    androidShipin();
                }
                else {
                    Debug.Log("广告重复调用");
                }   
            }
        }
    }


    // 回调 -广告展示完成之后设置广告时间
    public void GGClose1 (string msg) {
        Debug.Log("点击关闭成功" + msg);
        if (SoundManager.GGInt == "1" || SoundManager.GGInt == "2" || SoundManager.GGInt == "3")
        {
            // This stamp is what the interval checks measure from; mode "0" or any other value
            // leaves it unchanged.
            GGTime = Time.realtimeSinceStartup;
        } 
    }




    void Start()
    {
        //执行方法
        Start1();
        // Every instance's Start overwrites Instance, so the last one started is the one the music
        // methods play through.
        Instance = this;

        //设置场景不进行销毁
        DontDestroyOnLoad(gameObject);
    }
     // 设置开始游戏的时候播放第一个音乐
    public void StartGamePlaySound()
    {
        // Plays on Instance's source, which may not be this object's, and replaces its current
        // clip.
        Instance.audio_source.clip = first_gameplay_sound;
        Instance.audio_source.Play();
    }
    public void StartSecondGamePlaySound() {
        Instance.audio_source.clip = second_gameplay_sound;
        Instance.audio_source.Play();


    }

    public void StopGamePlaySound()
    {
        Instance.audio_source.Stop();
    }

    public void ButtonSound() {
        // PlayOneShot layers the effect without changing the assigned clip or stopping the music.
        audio_source.PlayOneShot(button_sound_clip);
    }

    public void SpinnerRotationSound() {
        audio_source.PlayOneShot(Spinerroataion);
    }

    public void PickUpItemSoundfun()
    {
        audio_source.PlayOneShot(PickupItemSound);
    }
    
    public void SparkSoundfun()
    {
        audio_source.PlayOneShot(SparkSound);
    }
    


    public void EatingSoundfun()
    {
        audio_source.PlayOneShot(EatingSound);
    }

    public void DrinkingSoundfun()
    {
        audio_source.PlayOneShot(DrinkingSound);
    }



}
