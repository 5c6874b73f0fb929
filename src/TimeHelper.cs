/*
 * Runs keyed countdown timers and a coarse game clock, both of which advance only while
 * GameManager reports Play or Continue. Timers are kept by key in ShowTimers through AuHelper:
 * PlayTime creates and starts one, and the other methods find it by key to stop, pause, resume or
 * change its duration. Each frame Update compares Time.time with a timer's start time, fires
 * CallBack once the duration is reached, and passes the remaining seconds to RealTimeCallBack.
 * Init must run before play begins, so that the GAME_STATE_PLAY event turns on the game clock.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
public struct MouseSettings
{
    public int mouseButtonID;
    public float pointerSensitivity;
    public float wheelSensitivity;

    public MouseSettings(int mouseButtonID, float pointerSensitivity, float wheelSensitivity)
    {
        this.mouseButtonID = mouseButtonID;
        this.pointerSensitivity = pointerSensitivity;
        this.wheelSensitivity = wheelSensitivity;
    }
}
public struct Range
{
    public float min;
    public float max;

    public Range(float min, float max)
    {
        this.min = min;
        this.max = max;
    }
}
public class TimeHelper : SingletonBehaviour<TimeHelper>
{
    /// <summary>
    /// Holds the Time.time of the last whole-second tick, not a count of elapsed seconds.
    /// </summary>
    private float curGameTime;
    public float GetCurGameTime
    {
        get
        {
            return curGameTime;
        }
    }
    private bool isPlayGameTime;

    public List<AuListBase> ShowTimers;
    void Update()
    {
        GameState curGameState = GameManager.inst.curGameState;

        switch (curGameState)
        {
            case GameState.Play:
            case GameState.Continue:
                {
                    if (isPlayGameTime)
                    {
                        // Moves forward in steps of at least one second: with curGameTime 10.0 and
                        // Time.time 11.02, it becomes 11.02.
                        if (Time.time - curGameTime >= 1)
                        {
                            curGameTime = Time.time;
                        }
                    }

                    if (ShowTimers != null)
                    {
                        for (int i = 0; i < ShowTimers.Count; i++)
                        {
                            var showTimer = ShowTimers[i];

                            if (showTimer as Timer != null)
                            {
                                var timer = showTimer as Timer;

                                if (timer.IsPlayTime)
                                {
                                    // Seconds elapsed since the start or the last loop restart; a
                                    // timer started at 20 gives 3.5 at 23.5.
                                    var elapsedTime = Time.time - timer.CurTime;

                                    // The callback gets the elapsed time, which can pass MaxTime
                                    // by up to one frame; a looping timer restarts from the
                                    // current time, so that overshoot is dropped.
                                    if (elapsedTime >= timer.MaxTime && timer.CallBack != null)
                                    {
                                        // Stopped before the callback, so a callback that plays
                                        // the same key again leaves it running.
                                        timer.IsPlayTime = timer.IsLoop;
                                        timer.CallBack.Invoke(elapsedTime);
                                        if (timer.IsLoop)
                                        {
                                            timer.CurTime = Time.time;
                                        }
                                    }

                                    // Runs every frame while the timer plays: with MaxTime 5 and
                                    // 3.5 elapsed it passes 1.5, and on the frame a timer
                                    // completes it uses the elapsed time from before the reset, so
                                    // the value is zero or negative.
                                    if (timer.RealTimeCallBack != null)
                                    {
                                        var realTime = timer.MaxTime - elapsedTime;
                                        timer.RealTimeCallBack.Invoke(realTime);
                                    }

                                }
                            }
                        }
                    }

                    break;
                }

        }
    }
    /// <summary>
    /// Resets the clock and subscribes GamePlay to GAME_STATE_PLAY.
    /// </summary>
    public void Init()
    {
        isPlayGameTime = false;
        curGameTime = 0;

        SingletonTemplate<EventManager>.inst.AddListener("GAME_STATE_PLAY", GamePlay);
    }
    public void GamePlay(object param)
    {
        isPlayGameTime = true;
        curGameTime = Time.time;
    }

    /// <summary>
    /// timeValue is the duration counted from the current Time.time; with isLoop the timer restarts
    /// after each callback.
    /// </summary>
    public void PlayTime(string key, double timeValue, Handler callBackHandler, bool isLoop = false, Handler realTimeCallBack = null)
    {
        if (ShowTimers == null)
        {
            ShowTimers = new List<AuListBase>();
        }

        var timer = new Timer(key, Time.time, timeValue, callBackHandler, isLoop, realTimeCallBack);
        AuHelper.AddListKeyValue(ShowTimers, timer);

        (ShowTimers.Find(item => item.Key == key) as Timer).Play();
    }

    public void PlayTime(string key, double timeMax, double curTime, Handler callBackHandler, bool isLoop = false, Handler realTimeCallBack = null)
    {
        if (ShowTimers == null)
        {
            ShowTimers = new List<AuListBase>();
        }

        var timer = new Timer(key, Time.time, timeMax, callBackHandler, isLoop, realTimeCallBack);
        AuHelper.AddListKeyValue(ShowTimers, timer);

        (ShowTimers.Find(item => item.Key == key) as Timer).Play(curTime);
    }
    /// <summary>
    /// Unlike the other key methods, this one checks for a null list and logs a missing key; the
    /// stopped timer stays in ShowTimers.
    /// </summary>
    public void StopTime(string key)
    {
        if (ShowTimers == null)
        {
            return;
        }

        if (AuHelper.TryKeyGetValue(ShowTimers, key, out AuListBase showTimer))
        {
            (showTimer as Timer).Stop();
        }
        else
        {
            UnityEngine.Debug.LogError($" not stop timer . because key:{key} timerDictionary is not have value !");
            return;
        }
    }
    /// <summary>
    /// A paused timer keeps its start time, so the time spent paused still counts toward the
    /// duration once it continues.
    /// </summary>
    public void PauseTime(string key)
    {
        if (AuHelper.TryKeyGetValue(ShowTimers, key, out AuListBase showTimer))
        {
            (showTimer as Timer).Pause();
        }
    }
    public void ContinueTime(string key)
    {
        if (AuHelper.TryKeyGetValue(ShowTimers, key, out AuListBase showTimer))
        {
            (showTimer as Timer).Continue();
        }
    }
    /// <summary>
    /// Set Timer
    /// </summary>
    public void SetTime(string key, float time)
    {
        if (AuHelper.TryKeyGetValue(ShowTimers, key, out AuListBase showTimer))
        {
            (showTimer as Timer).SetTime(time);
        }
    }

    /// <summary>
    /// Shortens the duration: a 60 second timer fires 10 seconds sooner after MinusTime(10), or on
    /// the next frame if the new limit has already passed.
    /// </summary>
    public void MinusTime(string key, float time)
    {
        if (AuHelper.TryKeyGetValue(ShowTimers, key, out AuListBase showTimer))
        {
            (showTimer as Timer).MinusTime(time);
        }
    }
}

[System.Serializable]
public class Timer : AuListBase
{
    public bool IsLoop;
    public bool IsPlayTime;
    public double CurTime;
    public double MaxTime;
    public Handler CallBack;
    public Handler RealTimeCallBack;

    public Timer(string Key, double curTime, double maxTime, Handler callBack, bool isLoop = false, Handler realTimeCallBack = null)
    {
        this.Key = Key;
        this.IsLoop = isLoop;
        this.IsPlayTime = false;
        this.CurTime = curTime;
        this.MaxTime = maxTime;
        this.CallBack = callBack;
        this.RealTimeCallBack = realTimeCallBack;
    }

    public override void Add(object value)
    {
        var timer = value as Timer;
        this.Key = timer.Key;
        this.IsLoop = timer.IsLoop;
        this.IsPlayTime = false;
        this.CurTime = timer.CurTime;
        this.MaxTime = timer.MaxTime;
        this.CallBack = timer.CallBack;
        this.RealTimeCallBack = timer.RealTimeCallBack;
    }

    public void Play()
    {
        if (!IsPlayTime)
        {
            IsPlayTime = true;
        }
    }

    public void Play(double curTime)
    {
        this.CurTime = curTime;
        IsPlayTime = true;
    }

    public void Pause()
    {
        if (IsPlayTime)
        {
            IsPlayTime = false;
        }
    }

    public void Continue()
    {
        if (!IsPlayTime)
        {
            IsPlayTime = true;
        }
    }

    /// <summary>
    /// Clears the callbacks and times, so a later Continue resumes a timer with zero duration and
    /// no callbacks, and nothing fires.
    /// </summary>
    public void Stop()
    {
        IsPlayTime = false;
        CurTime = 0;
        MaxTime = 0;
        CallBack = null;
        RealTimeCallBack = null;
    }

    /// <summary>
    /// Sets the start stamp to zero, so the next Update counts all time since startup as elapsed.
    /// </summary>
    public void Reset()
    {
        CurTime = 0;
    }

    public void SetTime(float time)
    {
        this.MaxTime = time;
    }

    public void MinusTime(float time)
    {
        this.MaxTime -= time;
    }
}
