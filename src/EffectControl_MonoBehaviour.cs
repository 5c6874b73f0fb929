/*
 * Attached to effect prefabs; Show plays every ParticleSystem listed in effectParticle and does
 * nothing when the array is unset.
 */
using UnityEngine;

/// <summary>
/// 绑定特效预制上面的脚本
/// </summary>
public class EffectControl_MonoBehaviour : MonoBehaviour
{

    /// <summary>
    /// 预制上的粒子集合
    /// </summary>
    public ParticleSystem[] effectParticle = null;

    public void Show()
    {
        if(effectParticle != null)
        {
            var enumerator = effectParticle.GetEnumerator();

            while (enumerator.MoveNext())
            {
                (enumerator.Current as ParticleSystem).Play();
            }
        }
    }


    public void Show(string type)
    {
        if (effectParticle != null)
        {
            var enumerator = effectParticle.GetEnumerator();

            while (enumerator.MoveNext())
            {
                (enumerator.Current as ParticleSystem).Play();
            }
        }
    }

    

}
