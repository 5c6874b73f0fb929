/*
 * Defines the consumer state machine and its states. Each state receives the actor as param[0] in
 * Enter and drops it in Exit. QueueState registers with the chapter queue, and Dequeue sends the
 * actor to MoveEnter. MoveEnter claims an idle charges control and walks to it, and arrival
 * switches to FitnessState. FitnessState faces the device, animates and starts a timer keyed by
 * uid whose expiry switches to MoveEnd. MoveEnd leaves the queue, walks to the end door and then
 * to the first end position, and removes the actor.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Consumer
{
    /// <summary>
    /// The contract every state follows. Actor.TransState calls Exit then Enter, Actor.UpdateState
    /// calls Update each frame, and the three position methods back Actor.ResetPosition and
    /// ActorManager.CreateActor.
    /// </summary>
    public abstract class ActorState
    {
        public Actor actor;

        public abstract ActorStateType StateType { get; }
        public abstract void Enter(params object[] param);
        public abstract void Update();
        public abstract void Exit();

        public abstract void RefreshTargetPosition(Vector3 targetPosition, Quaternion targetRotation);

        public abstract void ResetTargetPosition();

        public abstract void SetPosition(Vector3 position);
    }

    public class QueueState : ActorState
    {
        public override ActorStateType StateType => ActorStateType.Queue;

        /// <summary>
        /// The last slot given by the queue. A repeated slot is ignored, so the actor isn't
        /// re-pathed on every refresh.
        /// </summary>
        private Vector3 targetPosition;


        /// <summary>
        /// Enqueues only when param[0] is an Actor.
        /// </summary>
        public override void Enter(params object[] param)
        {
            this.actor = param[0] as Actor;
            if (actor != null)
            {
                SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.Enqueue(this);
            }
        }

        public override void Update()
        {
        }

        public override void Exit()
        {
            this.actor = null;
        }

        /// <summary>
        /// Walks to the new slot, then plays idle and snaps to the slot's rotation on arrival.
        /// </summary>
        public override void RefreshTargetPosition(Vector3 targetPosition, Quaternion targetRotation)
        {
            if (this.targetPosition != targetPosition)
            {
                this.targetPosition = targetPosition;

                if (actor != null)
                {
                    actor.Move(targetPosition,
                        delegate(object param)
                        {
                            actor.PlayAnim(ActorManager.idleAnimaName);
                            actor.transform.rotation = targetRotation;
                        });
                }
            }
        }

        public void Dequeue()
        {
            actor.TransState(ActorStateType.MoveEnter);
        }

        public override void ResetTargetPosition()
        {
        }

        /// <summary>
        /// Teleports onto the navmesh and logs when Warp fails or no actor is bound.
        /// </summary>
        public override void SetPosition(Vector3 position)
        {
            if (actor == null)
            {
                Debug.LogError($"not actor.navMeshAgent.Warp !! actor is nul ~ ");
                return;
            }

            if (!actor.navMeshAgent.Warp(position))
            {
                Debug.LogError($"not actor.navMeshAgent.Warp !!");
            }
        }
    }


    public class MoveEnter : ActorState
    {
        private Vector3 targetPosition;

        public override ActorStateType StateType => ActorStateType.MoveEnter;

        /// <summary>
        /// Stops the test timer, claims an idle control if none is assigned, marks it used by
        /// soleID, and stores that soleID for FitnessState. It then walks to the device and
        /// switches to Fitness on arrival.
        /// </summary>
        public override void Enter(params object[] param)
        {
            this.actor = param[0] as Actor;
            GameManager.inst.StopTestTime(actor.uid);
            if (actor.deviceControl == null)
            {
                actor.deviceControl = SingletonTemplate<ChargesManager>.inst.GetIdleControl;
            }

            SingletonTemplate<ChargesManager>.inst.UseChargesControl(actor.deviceControl.soleID);

            targetPosition = actor.deviceControl.GetPosition;

            actor.CurChargesUID = actor.deviceControl.soleID;

            actor.Move(targetPosition,
                delegate(object complete) { actor.TransState(ActorStateType.Fitness); });
        }


        public override void Exit()
        {
            this.actor = null;
        }

        public override void RefreshTargetPosition(Vector3 targetPosition, Quaternion targetRotation)
        {
        }

        /// <summary>
        /// Re-reads the device position and restarts the walk with the same Fitness transition.
        /// </summary>
        public override void ResetTargetPosition()
        {
            targetPosition = actor.deviceControl.GetPosition;
            actor.Move(targetPosition,
                delegate(object complete) { actor.TransState(ActorStateType.Fitness); });
        }

        public override void SetPosition(Vector3 position)
        {
            if (actor == null)
            {
                Debug.LogError($"not actor.navMeshAgent.Warp !! actor is nul ~ ");
                return;
            }

            if (!actor.navMeshAgent.Warp(position))
            {
                Debug.LogError($"not actor.navMeshAgent.Warp !!");
            }
        }


        public override void Update()
        {
        }
    }


    public class FitnessState : ActorState
    {
        private Quaternion deviceRotation;

        public override ActorStateType StateType => ActorStateType.Fitness;

        /// <summary>
        /// Looks the control up again by chapter ID and the stored soleID. On failure it returns
        /// before the timer starts, so nothing later moves the actor on to MoveEnd.
        /// </summary>
        public override void Enter(params object[] param)
        {
            this.actor = param[0] as Actor;

            string curChargesUID = actor.CurChargesUID;
            if (!SingletonTemplate<ChargesManager>.inst.GetChargesControl(SingletonBehaviour<ChapterManager>.inst
                .GetCurChapterID, curChargesUID, out actor.deviceControl))
            {
                Debug.LogError($"not get duration time !");
                return;
            }

            actor.deviceControl.actor = actor;

            //获取这个动作的四元数   让他按照四元数转动
            this.deviceRotation = actor.deviceControl.GetRotate;

            actor.ActiveAnimator_Fitness(actor.deviceControl.GetCurAnimName, true);

            // The timer key is the actor's uid, so ActorManager's SetUseDeviceTime and
            // MinusUseDeviceTime adjust this countdown. On completion the actor moves to MoveEnd.
            SingletonBehaviour<TimeHelper>.inst.PlayTime($"{actor.uid}",
                SingletonBehaviour<ActorManager>.inst.GetCurUseDeviceTime, delegate(object complete)
                {
                    actor.TransState(ActorStateType.MoveEnd);
                });
        }


        /// <summary>
        /// deviceControl must still be set when the animation is stopped and the device released,
        /// which is why it is cleared only after those calls and after the reward.
        /// </summary>
        public override void Exit()
        {
            actor.GetControl.Output(out _);

            actor.ActiveAnimator_Fitness(actor.deviceControl.GetCurAnimName, false);
            actor.deviceControl.StopUseDevice();

            
            actor.AddCoinOrExp();
            
            actor.CurChargesUID = null;
            actor.deviceControl = null;
            this.actor = null;
        }

        /// <summary>
        /// Reapplies the device rotation every frame while the device is in use.
        /// </summary>
        public override void Update()
        {
            if (actor.transform.rotation != deviceRotation)
            {
                actor.transform.rotation = deviceRotation;
            }
        }

        public override void RefreshTargetPosition(Vector3 targetPosition, Quaternion targetRotation)
        {
        }

        /// <summary>
        /// Teleports the actor onto its device instead of walking there.
        /// </summary>
        public override void ResetTargetPosition()
        {
            var targetPosition = actor.deviceControl.GetPosition;
            if (!actor.navMeshAgent.Warp(targetPosition))
            {
                Debug.LogError($"navMeshAgent.Warp failed!");
            }
        }

        public override void SetPosition(Vector3 position)
        {
        }
    }


    public class MoveEnd : ActorState
    {
        private int positionIndex;

        public override ActorStateType StateType => ActorStateType.MoveEnd;

        /// <summary>
        /// Leaves the chapter queue first, then walks to the end door. OnComplete continues the
        /// route.
        /// </summary>
        public override void Enter(params object[] param)
        {
            this.actor = param[0] as Actor;

            //离开队列
            var curChapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;
            curChapterControl.Dequeue();

            var targetPosition = curChapterControl.GetEndDoorPosition;
            actor.Move(targetPosition, OnComplete);
        }

        /// <summary>
        /// The second leg goes to the first end position, and arrival calls Exit, which removes the
        /// actor. GetEndPositions must be non-empty.
        /// </summary>
        private void OnComplete(object param)
        {
            actor.navMeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
            var positions = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.GetEndPositions;

            actor.Move(positions[0], complete => Exit());
        }


        /// <summary>
        /// uid is read before actor is cleared. RemoveActor then destroys the object and kills the
        /// actor.
        /// </summary>
        public override void Exit()
        {
            string uid = actor.uid;
            this.actor = null;
            SingletonBehaviour<ActorManager>.inst.RemoveActor(uid);
        }

        public override void Update()
        {
        }

        /// <summary>
        /// Reroutes to the given point and still ends with removal on arrival.
        /// </summary>
        public override void RefreshTargetPosition(Vector3 targetPosition, Quaternion targetRotation)
        {
            actor.Move(targetPosition, complete => Exit());
        }

        public override void ResetTargetPosition()
        {
            var positions = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.GetEndPositions;
            actor.Move(positions[0], complete => Exit());
        }

        public override void SetPosition(Vector3 position)
        {
        }
    }
}
