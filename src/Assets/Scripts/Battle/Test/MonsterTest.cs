/*
 * Test panel of on-screen buttons that push the attached Rigidbody with the inspector's force
 * vector in each ForceMode, or put it back where it started.
 */
using UnityEngine;

namespace Assets.Scripts.Battle.Test
{
    public class MonsterTest : MonoBehaviour
    {
        public Vector3 force;
        private Vector3 pos;
        private Rigidbody rBody;
        // Use this for initialization
        void Start()
        {
            rBody = GetComponent<Rigidbody>();
            // The start position is captured once, so Reset always returns the body here.
            pos = rBody.position;
        }

        void OnGUI()
        {
            if (GUILayout.Button("Reset"))
            {
                // Only the position is set, so any velocity the body already has carries on after
                // a reset.
                rBody.position = pos;
            }
            if (GUILayout.Button("Force"))
            {
                // Force and Acceleration are spread over a physics step, while Impulse and
                // VelocityChange apply at once; Acceleration and VelocityChange ignore the body's
                // mass.
                rBody.AddForce(force, ForceMode.Force);
            }
            if (GUILayout.Button("Acceleration"))
            {
                rBody.AddForce(force, ForceMode.Acceleration);
            }
            if (GUILayout.Button("Impulse"))
            {
                rBody.AddForce(force, ForceMode.Impulse);
            }

            if (GUILayout.Button("VelocityChange"))
            {
                rBody.AddForce(force, ForceMode.VelocityChange);
            }
        }
        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButtonUp(0))
            {
            }
        }
    }
}
