/*
 * Times an empty 100000-iteration loop each time the left mouse button is released and logs the
 * elapsed milliseconds to the console.
 */
using UnityEngine;
using System;

namespace Assets.Scripts.Battle.Test
{
    public class AnimatorTest : MonoBehaviour
    {
        private Animator ani;
        // Use this for initialization
        void Start()
        {
            ani = GetComponent<Animator>();
        }

        void OnGUI()
        {
        }
        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButtonUp(0))
            {
                // DateTime.Now has coarse resolution, so a loop this short often logs zero or a
                // few milliseconds.
                var dt = DateTime.Now;
                for (int i = 0; i < 100000; ++i)
                {
                }
                Debug.Log((DateTime.Now - dt).TotalMilliseconds);
            }
        }
    }
}
