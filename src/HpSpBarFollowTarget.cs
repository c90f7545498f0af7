/*
 * Keeps the HP and SP fill sprites under an actor in step with it each frame, using
 * caller-supplied delegates that turn the actor into a fill amount. It hides itself once the actor
 * is gone or its HP reaches zero.
 */
using UnityEngine;
using System;


public class HpSpBarFollowTarget : MonoBehaviour
{
    public Actor FollowTarget;
    [Tooltip("角色腳下Hp")]
    public UISprite bottomHp;
    [Tooltip("角色腳下Sp")]
    public UISprite bottomSp;

    public Func<Actor, float> HpCounterFunc;
    public Func<Actor, float> SpCounterFunc;

    void Start()
    {
    }
    void Update()
    {
        if (FollowTarget == null)
        {
            gameObject.SetActive(false);
            return;
        }
        if (FollowTarget.GetHP() <= 0)
        {
            gameObject.SetActive(false);
            return;
        }

        if (bottomHp != null)
        {
            bottomHp.fillAmount = HpCounterFunc(FollowTarget);
        }
        if (bottomSp != null)
        {
            bottomSp.fillAmount = SpCounterFunc(FollowTarget);
        }
    }
}
