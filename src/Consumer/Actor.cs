/*
 * Runs one consumer character through a NavMeshAgent and a state machine of ActorState objects.
 * Awake must run first. It binds the transform, gets or adds the agent, hooks the NavMesh
 * pre-update event, and then asks the subclass to build and enter its states. Move sets a
 * destination, plays the run trigger and stores a completion handler. OnNavMeshPreUpdate detects
 * arrival, stops the agent and fires that handler, which states use to chain legs and switch
 * states through TransState. Kill undoes the setup and detaches the actor from ConsumerManager.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Quaternion = UnityEngine.Quaternion;

namespace Consumer
{
    /// <summary>
    /// 角色类
    /// </summary>
    [Serializable]
    public abstract class Actor
    {
        /// <summary>
        /// FitnessState.Exit calls this once the device has been released, so each finished device
        /// use hands one reward call to GameManager.
        /// </summary>
        public void AddCoinOrExp()
        {
            GameManager.inst.AddCoinOrExp();
        }

        /// <summary>
        /// Holds the soleID of the charges control picked in MoveEnter. FitnessState uses it to
        /// look the control up again, and FitnessState.Exit clears it.
        /// </summary>
        public string CurChargesUID { get; set; }

        public string dateTimeKey;

        /// <summary>
        /// Serves as the key in ActorManager's dictionary and as the TimeHelper timer key for the
        /// device-use countdown.
        /// </summary>
        public string uid;
        public Transform transform;

        /// <summary>
        /// The device this actor walks to and uses. MoveEnter fills it if it is null, FitnessState
        /// replaces it with a lookup by CurChargesUID, and FitnessState.Exit sets it back to null.
        /// </summary>
        public ChargesControl deviceControl;

        public string name;
        /// <summary>
        /// Is true from an accepted Move until arrival. The arrival check only runs while it is
        /// set, and ResetPosition uses it to choose between rerouting and warping.
        /// </summary>
        public bool isMoving;
        public Vector3 pos;
        public ActorState curState { get; set; }
        /// <summary>
        /// Mirrors curState.StateType, but only TransState writes it. The first state entered by
        /// InitCurState leaves it at its default value.
        /// </summary>
        public ActorStateType stateType;

        private ConsumerControl control;

        private int curAgentTypeID = 1;

        public ConsumerControl GetControl
        {
            get { return control; }
        }

        /// <summary>
        /// Must fill actorStateDic. Awake calls it before InitCurState so that the dictionary is
        /// ready when the first state is looked up.
        /// </summary>
        protected abstract void InitState();

        protected abstract void InitCurState();

        /// <summary>
        /// The order matters here: navMeshAgent has to exist before SetAgentType and the agent
        /// settings below touch it.
        /// </summary>
        public void Awake(Transform transform)
        {
            this.transform = transform;
            isMoving = false;
            // A static event, so every live actor is checked on every navmesh update until Kill
            // unsubscribes.
            NavMesh.onPreUpdate += OnNavMeshPreUpdate;

            animator = transform.GetComponent<Animator>();
            // Reuses an agent that is already on the prefab and adds one only when none is
            // present.
            if (transform.GetComponent<UnityEngine.AI.NavMeshAgent>())
            {
                navMeshAgent = transform.GetComponent<UnityEngine.AI.NavMeshAgent>();
            }
            else
            {
                navMeshAgent = transform.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
            }

            
            SetAgentType(SingletonBehaviour<ChapterManager>.inst.CurAgentTypeID);
            
            
            navMeshAgent.angularSpeed = 360;
            // The agent starts halted, and Move releases it. Until then OnNavMeshPreUpdate returns
            // early.
            navMeshAgent.isStopped = true;
            navMeshAgent.radius = 0.3f;
            // Agents ignore each other when routing. MoveEnd sets the same value again before the
            // final leg.
            navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;


            
            
            InitState();

            InitCurState();
        }

        /// <summary>
        /// soleID is read first because control is set to null below. ActorManager.RemoveActor
        /// destroys the GameObject before calling this, since transform is cleared here.
        /// </summary>
        public void Kill()
        {
            var soleID = control.soleID;

            this.uid = null;
            this.transform = null;
            this.name = null;
            isMoving = false;
            NavMesh.onPreUpdate -= OnNavMeshPreUpdate;
            control = null;
            SingletonTemplate<ConsumerManager>.inst.RemoveConsumerControl(soleID);
            animator = null;
            this.curAnimation = null;
            this.curState = null;
            this.actorStateDic = null;
            navMeshAgent = null;

            compelete = null;
        }

        public void SetConsumerControl(ConsumerControl control)
        {
            this.control = control;
        }

        [HideInInspector] public Animator animator;

        private string curAnimation;
        public NavMeshAgent navMeshAgent;
        public Handler compelete;

        public Dictionary<ActorStateType, ActorState> actorStateDic = new Dictionary<ActorStateType, ActorState>();

        /// <summary>
        /// Arrival ignores height and compares only X and Z. For example, with the actor at (1,
        /// 0.5, 2) and the destination at (1.05, 0, 2), the distance is 0.05, which is at most 0.1,
        /// so the actor counts as arrived. The handler gets null and may call Move again, which
        /// stores a new handler and restarts motion.
        /// </summary>
        private void OnNavMeshPreUpdate()
        {
            if (isMoving && navMeshAgent)
            {
                if (navMeshAgent.isStopped)
                {
                    return;
                }

                if (Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z),
                        new Vector3(destination.x, 0, destination.z)) <=
                    0.1f)
                {
                    isMoving = false;
                    navMeshAgent.isStopped = true;

                    // compelete is not cleared after it fires. It stays until the next Move
                    // replaces it or Kill clears it.
                    if (compelete != null)
                    {
                        compelete(null);
                    }
                }
            }
        }

        public void SetAgentType(int agentTypeID)
        {
            navMeshAgent.agentTypeID = agentTypeID;
        }

        #region  AM运行器械

        /// <summary>
        /// 获取移动路径距离
        /// </summary>
        /// <param name="targetPosition"></param>
        private void CalculatePathLength(Vector3 targetPosition)
        {
            NavMeshPath path = new NavMeshPath();

            //计算路径,传入坐标点给路径
            if (navMeshAgent.enabled)
            {
                navMeshAgent.CalculatePath(targetPosition, path);
            }

            //获取路径上所有坐标点
            Vector3[] pathPoints = new Vector3[path.corners.Length + 2];
            pathPoints[0] = transform.position;
            pathPoints[pathPoints.Length - 1] = targetPosition;
            for (int i = 0; i < path.corners.Length; ++i)
            {
                pathPoints[i + 1] = path.corners[i];
            }

            var pathLength = 0f;
            for (int i = 0; i < pathPoints.Length - 1; ++i)
            {
                pathLength += Vector3.Distance(pathPoints[i], pathPoints[i + 1]);
            }

            totalPathLength += pathLength;
        }

        #endregion

        private float totalPathLength;

        private Vector3 destination;

        /// <summary>
        /// Applies only when SetDestination accepts the target. Otherwise it logs, and the previous
        /// destination and handler stay in effect.
        /// </summary>
        public void Move(Vector3 targetPosition, Handler complete)
        {
            if (navMeshAgent.SetDestination(targetPosition))
            {
                if (GameManager.inst.GetIsTestDistance)
                {
                    CalculatePathLength(targetPosition);
                }
                
                destination = targetPosition;
                if (!isMoving)
                {
                    isMoving = true;
                }

                // PlayAnim also reapplies the current chapter move speed, so every leg starts at
                // the current speed multiplier.
                PlayAnim(ActorManager.runAnimName);

                if (navMeshAgent.isStopped)
                {
                    navMeshAgent.isStopped = false;
                }


                // The new handler replaces any pending one, so a rerouted leg fires only the
                // latest callback on arrival.
                compelete = complete;
            }
            else
            {
                Debug.LogError($"拒绝改变目标点  <destination:{navMeshAgent.destination}> -- >> <targetPosition:{targetPosition}>");
            }
        }

        List<Vector3> targetPositions;
        Handler completeCache;

        int curTargetPositionIndex;

        /// <summary>
        /// Chains legs: each arrival calls MoveNext, which starts the next point, and completeCache
        /// fires after the last one. The list needs at least one point. The index is reset after
        /// the first Move, which is fine because arrival is only detected in a later navmesh
        /// update.
        /// </summary>
        public void Move(List<Vector3> targetPositions, Handler complete)
        {
            this.targetPositions = targetPositions;
            completeCache = complete;
            Move(targetPositions[0], _ => MoveNext());

            curTargetPositionIndex = 0;
        }

        /// <summary>
        /// Example with three points: arrivals raise the index to 1 and 2, which start legs 2 and
        /// 3. The third arrival makes the index 3, which reaches Count, so completeCache is invoked
        /// with null.
        /// </summary>
        public void MoveNext()
        {
            curTargetPositionIndex++;
            if (targetPositions.Count <= curTargetPositionIndex)
            {
                if (completeCache != null)
                {
                    completeCache.Invoke(null);
                }
            }
            else
            {
                Move(targetPositions[curTargetPositionIndex], _ => MoveNext());
            }
        }

        #region 设置使用器械的时间

        /// <summary>
        /// Writes to the TimeHelper timer keyed by uid, the same key FitnessState starts with
        /// PlayTime.
        /// </summary>
        public void SetUseDeviceTime(float useTime)
        {
            SingletonBehaviour<TimeHelper>.inst.SetTime(uid, useTime);
        }

        #endregion


        public void MinusUseDeviceTime(float useTime)
        {
            SingletonBehaviour<TimeHelper>.inst.MinusTime(uid, useTime);
        }
        
        

        #region 设置移动速度

        /// <summary>
        /// Clamps the input to 0..2 and adds 1, giving a multiplier of 1..3 for the animator, the
        /// device animation and the agent, whose speed is 1.7 times that. For example, 0.5 becomes
        /// 1.5 and an agent speed of 2.55, while 5 is clamped to 2, becomes 3 and gives 5.1.
        /// </summary>
        public void SetMoveSpeed(float speed)
        {
            speed = Mathf.Clamp(speed, 0, 2f);
            var animSpeed = speed = speed + 1;

            if (animator)
            {
                animator.speed = animSpeed;
            }

            if (deviceControl != null)
            {
                deviceControl.SetAnimationSpeed(animSpeed);
            }

            // Writes to the agent only when the value differs.
            if (navMeshAgent.speed != 1.7f * speed)
                navMeshAgent.speed = 1.7f * speed;
        }

        #endregion

        #region 状态机的调用

        /// <summary>
        /// Does nothing when there is no current state, when the target is already the current
        /// type, or when the type was never registered. Otherwise it exits the old state before
        /// entering the new one with this actor as param[0].
        /// </summary>
        public void TransState(ActorStateType stateType)
        {
            if (curState == null)
            {
                return;
            }

            if (curState.StateType == stateType)
            {
                return;
            }

            if (actorStateDic.TryGetValue(stateType, out var state))
            {
                curState.Exit();
                curState = state;
                curState.Enter(this);
                this.stateType = curState.StateType;
            }
        }

        public void UpdateState()
        {
            if (curState != null)
            {
                curState.Update();
            }
        }

        #endregion


        #region 播放动画

        /// <summary>
        /// Reapplies the move speed on every call, then skips the trigger if the base-layer state
        /// is already tagged with the same name. This relies on animator tags matching the trigger
        /// names.
        /// </summary>
        public void PlayAnim(string animName)
        {
            if(animator == null)
            {
                return;
            }

            SetMoveSpeed(SingletonBehaviour<ActorManager>.inst.GetCurMoveSpeed);
            if (animator.GetCurrentAnimatorStateInfo(0).IsTag(animName))
            {
                return;
            }

            curAnimation = animName;
            animator.SetTrigger(animName);
        }

        

        /// <summary>
        /// Random.Range with integers excludes the maximum, so playBlend is 1, 2 or 3. The same
        /// value goes to the device and to the animator's playBlend float. The device is told
        /// before the early returns, so it is toggled even when the actor's animator is missing or
        /// already playing the tagged state.
        /// </summary>
        public void ActiveAnimator_Fitness(string animName,bool isActive)
        {
            int playBlend = UnityEngine.Random.Range(1, 4);
            if(deviceControl == null)
            {
                Debug.LogError("deviceControl  is null !!!");
            }
            else
            {
                deviceControl.ControlAnimator(isActive,playBlend);
            }

            if (animator == null)
            {
                return;
            }
            
            if (animator.GetCurrentAnimatorStateInfo(0).IsTag(animName))
            {
                return;
            }

            curAnimation = animName;
            animator.SetTrigger(animName);
            
            animator.SetFloat("playBlend", playBlend);

        }

        #endregion


        /// <summary>
        /// Freezes the animator by setting its speed to zero. ContinueAnim undoes this.
        /// </summary>
        public void PauseAnim()
        {
            if (animator == null)
            {
                Debug.Log("_animator is null !!");
                return;
            }

            animator.speed = 0f;
        }

        /// <summary>
        /// Never resumes below 1. For example, ContinueAnim(0.5) sets the speed to 1.
        /// </summary>
        public void ContinueAnim(float speed = 1)
        {
            if (animator == null)
            {
                Debug.Log("_animator is null !!");
                return;
            }

            speed = Math.Max(speed, 1f);
            if (animator.speed != speed)
            {
                animator.speed = speed;
            }
        }

        #region 刷新位置

        /// <summary>
        /// Each state decides what a reset means. QueueState ignores it, MoveEnter reroutes,
        /// FitnessState warps to the device and MoveEnd reroutes to the exit.
        /// </summary>
        public void ResetPosition()
        {
            curState.ResetTargetPosition();
        }

        /// <summary>
        /// A moving actor is rerouted by its state. An idle one is teleported with Warp, and the
        /// rotation is not applied on that branch.
        /// </summary>
        public void ResetPosition(Vector3 targetPosition, Quaternion targetRotation)
        {
            if (isMoving)
            {
                curState.RefreshTargetPosition(targetPosition, targetRotation);
            }
            else
            {
                navMeshAgent.Warp(targetPosition);
            }
        }

        #endregion
    }
}
