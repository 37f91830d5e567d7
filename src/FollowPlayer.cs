/*
 * Walks a CharacterController toward Target at MoveSpeed units per second, playing its animation
 * while moving and stopping it within 4 units.
 */
using UnityEngine;

public class FollowPlayer : MonoBehaviour {
		public Transform Target;
        public float MoveSpeed = 3.25f;
        private CharacterController controller;
 
        void Start ()
        {
                controller = GetComponent<CharacterController>();
        }
 
        void Update ()
        {
                var target = Target.position;
                // Swapping in this object's own Y keeps LookAt from tilting up or down toward the
                // target.
                var targetPos = new Vector3(target.x, transform.localPosition.y, target.z);
                transform.LookAt(targetPos);
                // The distance uses the full target position including height, so a large vertical
                // gap alone can keep it walking.
                float distance = Vector3.Distance(target, transform.position);
                if(distance > 4)
                {
                        // Example: 3.25 at 60 fps moves about 0.054 units per frame.
                        float moveSpeed = MoveSpeed * Time.deltaTime;
                        animation.Play();
                        controller.Move(transform.forward * moveSpeed);
                }
                else
                {
                        animation.Stop();   
                }
        }
}
