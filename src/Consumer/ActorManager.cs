/*
 * Keeps every live Actor by uid in a singleton MonoBehaviour, advances each actor's state machine
 * every frame, and broadcasts speed, agent-type and device-use-time changes to all of them. Move
 * speed and use time are read from the current chapter control and fall back to 1 when it is
 * unavailable. A tap speed-up doubles the speed and trims each timer. RestoreSpeedUp later
 * reapplies the chapter values after a short TimeHelper delay. Init must be called to subscribe to
 * the ad speed-up event.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Consumer
{
    public class ActorManager : SingletonBehaviour<ActorManager>
    {
        /// <summary>
        /// Without this call the ad speed-up event never reaches UseDeviceSpeedUp.
        /// </summary>
        public void Init()
        {
            SingletonTemplate<EventManager>.inst.AddListener("Active_UI_ADS_Use_Device_Speed_Up", UseDeviceSpeedUp);
        }

        /// <summary>
        /// When the event payload is true, the whole chapter use time is subtracted from every
        /// timer. Otherwise a fortieth of it is subtracted. For example, a use time of 20 subtracts
        /// 20 or 0.5. The payload must be a boxed bool or the cast throws.
        /// </summary>
        private void UseDeviceSpeedUp(object isActive)
        {
            var curUseDeviceTime = GetCurUseDeviceTime / touchSpeedUpMultiplying_UseTime;
            if ((bool)isActive)
            {
                curUseDeviceTime = GetCurUseDeviceTime;
            }

            MinusUseDeviceTime(curUseDeviceTime);
        }

        /// <summary>
        /// Looks up the chapter attribute under the fixed key and returns its move speed. It logs
        /// and returns 1 when the chapter or the key is missing.
        /// </summary>
        public float GetCurMoveSpeed
        {
            get
            {
                var chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
                if (chapterControl == null)
                {
                    Debug.LogError($"没有获取到速度参数");
                    return 1f;
                }

                ChapterAttribute attribute;
                const string key = "102";

                if (chapterControl.GetAttributeInfoDic.TryGetValue(key,
                    out attribute))
                {
                    return attribute.GetCurMoveSpeed;
                }

                Debug.LogError($"没有获取到速度参数 <{chapterControl.GetAttributeInfoDic}> !");
                return 1f;
            }
        }


        /// <summary>
        /// Falls back to 1 when no chapter control is current. The log text is shared with the
        /// speed getter.
        /// </summary>
        public float GetCurUseDeviceTime
        {
            get
            {
                var chapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
                if (chapterControl == null)
                {
                    Debug.LogError($"没有获取到速度参数");
                    return 1f;
                }

                return chapterControl.GetOtherValue_UseDeviceTime;
            }
        }

        /// <summary>
        /// Passes the same value to each actor's uid-keyed timer.
        /// </summary>
        public void SetUseDeviceTime(float useTime)
        {
            foreach (var actor in _actorDic)
            {
                actor.Value.SetUseDeviceTime(useTime);
            }
        }
        
        

        public void MinusUseDeviceTime(float useTime)
        {
            foreach (var actor in _actorDic)
            {
                actor.Value.MinusUseDeviceTime(useTime);
            }
        }



        #region RESOURCES  QUEUE

        /// <summary>
        /// Each actor clamps and transforms the value itself in Actor.SetMoveSpeed.
        /// </summary>
        public void SetMoveSpeed(float speed)
        {
            foreach (var actor in _actorDic)
            {
                actor.Value.SetMoveSpeed(speed);
            }
        }

        private void Update()
        {
            UpdateActor();
        }

        /// <summary>
        /// Each actor's current state is updated once per frame.
        /// </summary>
        private void UpdateActor()
        {
            foreach (var actor in _actorDic)
            {
                actor.Value.UpdateState();
            }
        }

        /// <summary>
        /// 创建角色
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="position"></param>
        public bool CreateActor(string uid, Vector3 position)
        {
            Actor actor = null;
            if (!_actorDic.TryGetValue(uid, out actor))
            {
                if (!SingletonTemplate<ConsumerManager>.inst.CreateConsumerObj(out actor))
                {
                    Debug.LogError($"创建失败！！");
                    return false;
                }

                actor.uid = uid;
                actor.name = uid + "";

                actor.curState.SetPosition(position);

                Debug.LogError($"<{actor.curState.StateType}>");

                _actorDic[uid] = actor;
                _actorList.Add(actor);
                return true;
            }

            Debug.Log("玩家" + uid + "已经存在");
            return false;
        }

        /// <summary>
        /// Same as the overload above, but leaves the actor where ConsumerManager spawned it.
        /// </summary>
        public bool CreateActor(string uid)
        {
            Actor actor = null;
            if (!_actorDic.TryGetValue(uid, out actor))
            {
                if (!SingletonTemplate<ConsumerManager>.inst.CreateConsumerObj(out actor))
                {
                    Debug.LogError($"创建失败！！");
                    return false;
                }

                actor.uid = uid;
                actor.name = uid + "";

                _actorDic[uid] = actor;
                _actorList.Add(actor);
                return true;
            }

            Debug.Log("玩家" + uid + "已经存在");
            return false;
        }

        /// <summary>
        /// 删除玩家
        /// </summary>
        /// <param name="uid"></param>
        public void RemoveActor(string uid)
        {
            Actor actor = null;
            if (_actorDic.TryGetValue(uid, out actor))
            {
                GameObject.Destroy(actor.transform.gameObject);
                actor.Kill();
                _actorDic.Remove(uid);
                _actorList.Remove(actor);
                return;
            }

            Debug.Log("玩家" + uid + "不存在");
        }

        /// <summary>
        /// 获取玩家
        /// </summary>
        /// <param name="uid"></param>
        /// <returns></returns>
        public Actor GetActor(string uid)
        {
            Actor actor = null;
            if (!_actorDic.TryGetValue(uid, out actor))
            {
                Debug.Log("没有这个角色，需要生成一个新的。");
            }

            return actor;
        }


        public void SetAgentType(int agentTypeID)
        {
            if (_actorDic != null)
            {
                foreach (var actor in _actorDic)
                {
                    actor.Value.SetAgentType(agentTypeID);
                }
            }
        }


        #endregion


        /// <summary>
        /// Applies to every actor. Each one defers to its current state's ResetTargetPosition.
        /// </summary>
        public void ResetTargetPosition(string soleID, string curChapterModelID)
        {
            foreach (var actor in _actorDic)
            {
                actor.Value.ResetPosition();
            }
        }


        /// <summary>
        /// Used both as animator trigger names and as the tags that PlayAnim checks to skip a
        /// repeat trigger.
        /// </summary>
        public const string runAnimName = "run";
        public const string idleAnimaName = "idle";
        /// <summary>
        /// The dictionary and the list hold the same actors. CreateActor and RemoveActor keep them
        /// in step.
        /// </summary>
        public Dictionary<string, Actor> _actorDic = new Dictionary<string, Actor>();
        public List<Actor> _actorList = new List<Actor>();

        const float dampingTime = 0.5f;



        #region UnityEngine.Event

        /// <summary>
        /// Doubles the chapter speed before Actor.SetMoveSpeed clamps it. For example, 1.5 becomes
        /// 3, is clamped to 2, and gives a multiplier of 3.
        /// </summary>
        private const float touchSpeedUpMultiplying = 2f;

        /// <summary>
        /// 使用设备的时间
        /// </summary>
        private const float touchSpeedUpMultiplying_UseTime = 40f;

        /// <summary>
        /// Raises every actor's speed, subtracts a fortieth of the chapter use time from each
        /// timer, and arms RestoreSpeedUp.
        /// </summary>
        public void TouchSpeedUp()
        {
            var curSpeed = GetCurMoveSpeed * touchSpeedUpMultiplying;
            SetMoveSpeed(curSpeed);
            var curUseDeviceTime = GetCurUseDeviceTime / touchSpeedUpMultiplying_UseTime;
            MinusUseDeviceTime(curUseDeviceTime);
            isCanRestoreTouchSpeedUp = true;
        }

        const string TouchSpeedUpTimeKey = "TouchSpeedUpTimeKey";
        private bool isCanRestoreTouchSpeedUp = false;

        /// <summary>
        /// Runs once per speed-up because the flag is cleared first. After 0.5 seconds on a fixed
        /// TimeHelper key, it reapplies the chapter move speed and passes the chapter use time to
        /// every actor's timer.
        /// </summary>
        public void RestoreSpeedUp()
        {
            if (isCanRestoreTouchSpeedUp)
            {
                isCanRestoreTouchSpeedUp = false;


                SingletonBehaviour<TimeHelper>.inst.PlayTime(TouchSpeedUpTimeKey, 0.5f, Time.time,
                    new Handler((_null) =>
                    {
                        SetMoveSpeed(GetCurMoveSpeed);
                        SetUseDeviceTime(GetCurUseDeviceTime);
                    }));
            }
        }

        #endregion
    }
}
