/*
 * A scrolling ShelfRunner item that moves left while the game runs. Passing the left marker
 * returns it to the pool without particles, and stops the game first if it belonged to the
 * player's family. On touching the player in the same lane it becomes a coin, a family member or a
 * loss, and it is pooled with particles. Family and Specific name the usage slot the manager frees
 * on pooling.
 */
using UnityEngine;

namespace ShelfRunner
{
    public class NPC : MonoBehaviour
    {
#region Attributes
        private ShelfRunnerManager manager;

        [SerializeField]
        private float speed = 2;

        public Lane Lane;
        public int Family;
        public int Specific;
        public bool IsCoin;
#endregion

#region Unity Functions
        private void Start()
        {
            // A C# cast, so it throws if the active controller is not a ShelfRunnerManager.
            manager = (ShelfRunnerManager)Callarix.GameController.Instance;
        }

        public void SetSprite(Sprite sprite)
        {
            GetComponent<SpriteRenderer>().sprite = sprite;
        }

        private void Update()
        {
            if (!manager.IsGameRunning)
                return;

            transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);

            if(transform.position.x < manager.LeftMarker)
            {
                // A member of the player's family that scrolls off uncollected ends the round.
                if (Family == manager.Family)
                {
                    //Finished the round without collecting member
                    manager.StopGame();
                }

                manager.RequestPool(this, false);
            }

        }

        private void OnCollisionEnter2D(Collision2D other)
        {
            Player player = other.gameObject.GetComponent<Player>();
            // Only the player's logical lane is compared. Player updates its lane as soon as input
            // arrives, before its tween reaches the new height.
            if(player.Lane == this.Lane)
            {
                if(IsCoin)
                {
                    manager.CoinCollected();
                }
                else if(manager.Family == Family)
                {
                    manager.MemberCollected();
                }
                else
                {
                    Debug.Log(GetComponent<SpriteRenderer>().sprite.name + " | Stopping game");
                    manager.StopGame();
                }

                // Every same-lane contact returns the item to the pool and frees its slot,
                // whatever the outcome.
                manager.RequestPool(this);
            }
        }
#endregion
    }
}
