/*
 * Each left-click plays one of two attack animation states in turn, using the combo flag to
 * alternate between them.
 */
using UnityEngine;

namespace Assets.Scripts.Battle.Test
{
    public class CharTest : MonoBehaviour
    {
        /// <summary>
        /// False plays the first attack and sets the flag, and true plays the second attack and
        /// clears it, so clicks go first, second, first.
        /// </summary>
        bool combo = false;

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (combo)
                {
                    GetComponentInChildren<Animator>().Play("Att02");
                    combo = false;
                }
                else
                {
                    GetComponentInChildren<Animator>().Play("Att01");
                    combo = true;
                }
            }
        }
    }
}
