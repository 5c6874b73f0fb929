/*
 * Drives a consumer's movement through the NavMeshAgent on its transform. The agent starts stopped
 * at the given speed, and PlayMove sets a destination and resumes it. StopMove and ContinueMove
 * switch the agent's isStopped flag. The instance subscribes to the static NavMesh.onPreUpdate
 * event and checks the agent each time it fires. Kill must be called to unsubscribe, or the static
 * event keeps this object reachable.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 物块移动！
/// 美术师给出预制的时候，修改他的标签，然后给他增加NavMeshAgent
/// </summary>
public class ConsumerMove
{

    Transform transform;
    NavMeshAgent navMeshAgent;

    Handler onComplete;


    bool isStopped;

    float speed;
    public ConsumerMove(Transform transform, float speed)
    {
        this.transform = transform;

        if (!this.navMeshAgent)
        {
            navMeshAgent = transform.GetComponent<NavMeshAgent>();
            navMeshAgent.isStopped = true;
            this.isStopped = true;

            this.speed = speed;

            navMeshAgent.speed = speed;

            NavMesh.onPreUpdate += OnPreUpdate;
        }
    }

    private void OnPreUpdate()
    {
        if (!navMeshAgent)
        {
            return;
        }

        Debug.Log("NavMesh.onPreUpdate !!!");

        // onComplete fires only while the agent is stopped and this object's own isStopped flag is
        // false.
        if(navMeshAgent.isStopped && !isStopped && onComplete != null)
        {
            onComplete.Invoke(null);
        }
    }



    /// <summary>
    /// 播放动作！
    /// </summary>
    public bool PlayMove(Vector3 targetPosition)
    {
        if (!navMeshAgent)
        {
            Debug.Log("not play !!! because NavMeshAgent is null !!!!");
            return false;
        }


        navMeshAgent.SetDestination(targetPosition);

        if (navMeshAgent.isStopped)
        {
            navMeshAgent.isStopped = false;
        }

        return true;
    }




    /// <summary>
    /// 播放移动动作！
    /// </summary>
    public bool PlayMove(Vector3[] positions)
    {
        if (!navMeshAgent)
        {
            Debug.Log("not play !!! because NavMeshAgent is null !!!!");
            return false;
        }

        if (positions.Length < 2)
        {
            Debug.Log("传入的位置信息不足 ！！！");
            return false;
        }

        // Warp places the agent at the first position without pathing; only the second position
        // becomes the destination, and later entries are ignored.
        navMeshAgent.Warp(positions[0]);

        navMeshAgent.SetDestination(positions[1]);

        if (navMeshAgent.isStopped)
        {
            navMeshAgent.isStopped = false;
        }


        return  true;
    }






    /// <summary>
    /// 继续移动！ 内部更新时候再调用即可
    /// </summary>
    public bool ContinueMove()
    {
        if (!navMeshAgent)
        {
            Debug.Log("not ContinueMove !!! because NavMeshAgent is null !!!!");
            return false;
        }


        if (navMeshAgent.isStopped)
        {
            navMeshAgent.isStopped = false;
        }





        return true;
    }





    /// <summary>
    /// 暂停移动  外部使用，被这个情况下会停止移动！
    /// </summary>
    public bool StopMove()
    {
        if (!navMeshAgent)
        {
            Debug.Log("not stop !!! because NavMeshAgent is null !!!!");
            return false;
        }




        if (!navMeshAgent.isStopped)
        {
            navMeshAgent.isStopped = true;
        }

        return true;
    }


    public bool Kill()
    {
        // Unsubscribing first keeps OnPreUpdate from running after the references are cleared.
        NavMesh.onPreUpdate -= OnPreUpdate;
        transform = null;

        onComplete = null;

        navMeshAgent = null;

        return true;
    }


}
