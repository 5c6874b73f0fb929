/*
 * Runs a customer's entry. On Enter it warps the actor to the current chapter's start point and
 * walks it to the entrance door. After arrival, the arrival callback and then every Update try to
 * send the actor to an idle device (MoveEnter) or, failing that, into the queue when the chapter
 * can take one. Until one of these succeeds, the actor idles at the door. ResetTargetPosition
 * re-targets the door when the chapter's points change.
 */
using UnityEngine;

namespace Consumer
{
    /// <summary>
    /// 入场：从起点走到门口，有空闲设备就去使用，否则排队；队列已满就在门口等待
    /// </summary>
    public class StartState : ActorState
    {
        public override ActorStateType StateType => ActorStateType.Start;

        private Vector3 targetPosition;

        //是否已经走到门口
        private bool isArrive;

        public override void Enter(params object[] param)
        {
            this.actor = param[0] as Actor;
            // Without an Actor as the first parameter the state does nothing, and Update and the
            // callbacks see a null actor.
            if (actor == null)
            {
                return;
            }

            isArrive = false;
            GameManager.inst.PlayTestTime(actor.uid);

            var curChapterControl = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl;

            //新生成的角色放到起点
            SetPosition(curChapterControl.GetStartPosition);

            targetPosition = curChapterControl.GetStartDoorPosition;
            actor.Move(targetPosition, OnArrive);
        }

        private void OnArrive(object param)
        {
            isArrive = true;

            // The actor check below skips the idle animation if Exit has cleared actor during the
            // transition.
            TryEnter();

            //没有空位 在门口等待
            if (actor != null)
            {
                actor.PlayAnim(ActorManager.idleAnimaName);
            }
        }

        private void TryEnter()
        {
            // A free device takes priority over the queue. When neither is available, nothing
            // changes and the attempt repeats on the next Update.
            if (SingletonTemplate<ChargesManager>.inst.GetIdleControl != null)
            {
                actor.TransState(ActorStateType.MoveEnter);
            }
            else if (SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.isCanEnqueue)
            {
                actor.TransState(ActorStateType.Queue);
            }
        }

        public override void Update()
        {
            if (isArrive && actor != null)
            {
                TryEnter();
            }
        }

        public override void Exit()
        {
            isArrive = false;
            this.actor = null;
        }

        public override void RefreshTargetPosition(Vector3 targetPosition, Quaternion targetRotation)
        {
        }

        public override void ResetTargetPosition()
        {
            if (actor == null)
            {
                return;
            }

            targetPosition = SingletonBehaviour<ChapterManager>.inst.GetCurChapterControl.GetStartDoorPosition;
            // An actor already at the door is warped to the new door position, while one still
            // walking has its walk restarted towards it.
            if (isArrive)
            {
                SetPosition(targetPosition);
            }
            else
            {
                actor.Move(targetPosition, OnArrive);
            }
        }

        public override void SetPosition(Vector3 position)
        {
            if (actor == null)
            {
                Debug.LogError($"not actor.navMeshAgent.Warp !! actor is nul ~ ");
                return;
            }

            // NavMeshAgent.Warp returns false when it cannot place the agent at that position.
            // This is only logged, and the actor stays where it was.
            if (!actor.navMeshAgent.Warp(position))
            {
                Debug.LogError($"not actor.navMeshAgent.Warp !!");
            }
        }
    }
}
