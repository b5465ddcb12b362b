/*
 * A falling note in a dance lane. Configure stores its hit time and lane and picks a sprite by
 * lane index. StartMoving places it above the lane button and gives its Rigidbody2D a constant
 * downward velocity, and StopMoving freezes it for pauses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Callarix.DanceParty {
    public class Beat : MonoBehaviour
    {
        [SerializeField] private Image image = null;
        [SerializeField] private Sprite[] sprites = null;
        [SerializeField] private Rigidbody2D body = null;

        public bool customNote = false;

        public float TargetTime { get; protected set; }
        public BeatTrack Track { get; protected set; }
        public bool Moving { get; protected set; }

        public void Configure(float targetTime, BeatTrack track)
        {
            TargetTime = targetTime;
            Track = track;

            // sprites needs an entry for every lane index.
            image.sprite = sprites[track.index];
        }

        public void StartMoving(float yPos, float beatSpeed)
        {
            Moving = true;

            transform.localPosition = new Vector2(0.0f, yPos);
            // beatSpeed is in local units per second, and the body moves in world units, so the
            // speed is scaled by lossyScale.y.
            Vector2 velocity = new Vector2(0.0f, transform.lossyScale.y * -beatSpeed);
            body.velocity = velocity;
        }

        public void StopMoving()
        {
            Moving = false;
            body.velocity = Vector2.zero;
        }
    }
}
