/*
 * Drives an enemy that patrols a serialized list of goal transforms on a NavMesh, wrapping back to
 * the first goal after the last, and reports player contact to the game controller. Start caches
 * the components and sends the enemy toward the first goal. Update moves on to the next goal once
 * the enemy is within 2.1 units of the current one. After a collision the controller replaces
 * CurrentGoal and the agent speed, and Update then measures distance against that new goal.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Callarix{
    public class Enemy : MonoBehaviour{
        [SerializeField]
        Transform[] goals;
        Transform currentGoal;
        int goalIndex;
        Animator animator;
        NavMeshAgent agent;
        [SerializeField]
        GameObject collideParticles;
        public Vector3 runDestination = Vector3.zero;

        public Transform CurrentGoal{
            get { return currentGoal; }
            set { currentGoal = value; }
        }
        public Animator Animator{
            get { return animator; }
        }
        public NavMeshAgent Agent{
            get { return agent; }
        }

        void Start(){
            animator = GetComponent<Animator>();
            agent = GetComponent<NavMeshAgent>();
            // With no goals, currentGoal stays null until the controller sets one, and SetPath
            // would index an empty array.
            if (goals.Length > 0)
            {
                SetPath();
            }
        }

        /// <summary>
        /// Reads the goal at goalIndex before incrementing it, so goalIndex always names the next
        /// goal. Update resets it to 0 once it reaches goals.Length, so with three goals the order
        /// runs 0, 1, 2, 0.
        /// </summary>
        void SetPath(){
            currentGoal = goals[goalIndex];
            agent.SetDestination(currentGoal.position);
            goalIndex++;
            animator.SetTrigger("Run");
        }

        void Update(){
            if(currentGoal == null){
                return;
            }
            // Arrival is judged by straight-line distance to the goal transform, not by the
            // agent's path state.
            if(Vector3.Distance(currentGoal.position, transform.position) < 2.1f){
                animator.SetTrigger("DestinationReached");
                if(goalIndex >= goals.Length){
                    goalIndex = 0;
                }
                if(goals.Length > 0){
                    SetPath();
                }
            }
        }

        /// <summary>
        /// Spawns the collision effect at the enemy's position and passes this enemy to the
        /// controller, which redirects it and freezes the player.
        /// </summary>
        void OnTriggerEnter(Collider other){
            if(other.GetComponent<Collider>().gameObject.CompareTag("Player")){
                var particle = Instantiate(collideParticles);
                particle.transform.position = transform.position;
                FashionParadeGameController.Instance.CollideWithEnemy(this);
            }
        }
    }
}
