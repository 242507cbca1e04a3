/*
 * Keeps a soldier's alert flag and spawns its blood or explosion effect as a copy at its position;
 * start_shooting does nothing beyond raising the alert flag.
 */
using UnityEngine;

namespace UnrealFPS.AI
{
        /// <summary>
        /// A soldier's reactions: alert, blood and explosion effects.
        /// </summary>
        public class AIBehaviour : MonoBehaviour
        {
                public bool I_am_Alerted;
                public GameObject blood_prefab;
                public GameObject explosion_prefab;

                public void alert_condition()
                {
                        I_am_Alerted = true;
                }

                public void blood_effect()
                {
                        // Blood takes the soldier's rotation, while the explosion below is always
                        // spawned unrotated.
                        Instantiate(blood_prefab, transform.position, transform.rotation);
                }

                public void airstrike_explosion()
                {
                        Instantiate(explosion_prefab, transform.position, Quaternion.identity);
                }

                public void start_shooting()
                {
                        alert_condition();
                }
        }
}
