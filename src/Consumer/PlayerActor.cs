/*
 * Builds a concrete actor whose constructor runs Actor.Awake, so creating one sets up the agent
 * and state machine at once. It registers five states and starts in Start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Consumer
{
    [System.Serializable]
    public class PlayerActor : Actor
    {
        public PlayerActor(Transform transform)
        {
            base.Awake(transform);
        }


        protected override void InitState()
        {
            actorStateDic[ActorStateType.Start] = new StartState();

            actorStateDic[ActorStateType.Queue] = new QueueState();

            actorStateDic[ActorStateType.MoveEnter] = new MoveEnter();
            actorStateDic[ActorStateType.Fitness] = new FitnessState();
            actorStateDic[ActorStateType.MoveEnd] = new MoveEnd();
        }

        /// <summary>
        /// Sets curState directly instead of through TransState, so the stateType field is not
        /// updated here.
        /// </summary>
        protected override void InitCurState()
        {
            curState = actorStateDic[ActorStateType.Start];
            curState.Enter(this);
        }
    }
}
