/*
 * Tile types and the obstacle used by the jet game. Tile holds a width and height, and SetSize
 * copies them from another tile. CustomTile returns those fields directly and keeps a list of
 * child positions with prefab references. Obstacle reacts to 2D triggers from objects tagged
 * Player.
 */
using UnityEngine;

namespace Callarix.JetGame {

    public class CustomTile : Tile
    {
        public override float GetWidth() { return this.width; }
        public override float GetHeight() { return this.height; }

		[System.Serializable]
        public class TileDetails
        {
            public Vector3 position;
            public Object prefabParent;
        }

		private bool childrenGenerated;
        public System.Collections.Generic.List<TileDetails> children = new System.Collections.Generic.List<TileDetails>();

        public void GenerateChildren()
        {
            if (this.childrenGenerated) {
                return;
            }
			childrenGenerated = true;
        }

    }

    public class Obstacle : MonoBehaviour
    {
		/// <summary>
		/// Set in the inspector; subclasses such as Cloud pass it to the controller.
		/// </summary>
		[SerializeField] protected JetCollisionType collisionType;

		public enum JetCollisionType
        {
            Cloud,
            TicketRed,
            TicketGold
        }

        protected virtual void PlayParticleEffect()
        {
            Debug.Log("play particle effect");
        }

        /// <summary>
        /// Only a collider tagged Player runs the collision actions; any other overlap is ignored.
        /// </summary>
        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.gameObject.CompareTag("Player")) {
                CollisionActions();
            }
        }

        /// <summary>
        /// Plays the effect and then destroys the obstacle, so an override that calls this last, as
        /// Cloud does, runs its own steps first.
        /// </summary>
        protected virtual void CollisionActions()
        {
            PlayParticleEffect();
            Destroy(gameObject);
        }
    }

    public abstract class Tile : MonoBehaviour
    {
        public abstract float GetWidth();

        public abstract float GetHeight();

        [SerializeField]
        public float width = 1;

        [SerializeField]
        public float height = 1;

        /// <summary>
        /// Reads through the virtual getters, so a CustomTile source gives back its stored width
        /// and height.
        /// </summary>
        public void SetSize(Tile tile)
        {
            width = tile.GetWidth();
            height = tile.GetHeight();
        }
    }
}
