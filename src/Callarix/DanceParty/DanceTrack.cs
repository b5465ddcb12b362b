/*
 * A dance track asset turns a song's tempo into beats spawned through the dance party controller.
 * SpawnBeats walks every beat of the song and keeps those inside a listed time range, each in a
 * random lane. It then adds each sequence move at the sequence start plus the move's own offset.
 */
using UnityEngine;
using TorvaRa;

namespace Callarix.DanceParty
{
    [CreateAssetMenu(fileName = "Dance Track", menuName = "Callarix/Dance Track")]
    public class DanceTrack : ScriptableObject
    {
        [SerializeField] AudioClip song;
        public AudioClip Song { get { return song; } }

        [SerializeField] float bpm;
        [SerializeField] DanceSequence[] sequences;
        [SerializeField] FloatRange[] beatTimes;

        public void SpawnBeats()
        {
            // At 120 bpm over a 90-second clip this gives 180 beats. Beat i falls at i * 60 / bpm,
            // so beat 3 is at 1.5 seconds.
            var beats = bpm * (song.length / 60);
            Debug.Log(beats + " beats");
            for (var i = 0; i < beats; i++)
            {
                var time = i / bpm * 60;
                if (HasBeat(time))
                    DancePartyController.Instance.SpawnBeat(Random.Range(0, 4), time, false);
            }
            foreach (var sequence in sequences)
            {
                foreach (var move in sequence.moves)
                {
                    var track = move.track;
                    // A negative track means the move gets a random lane from 0 to 3.
                    if (track < 0)
                        track = Random.Range(0, 4);
                    DancePartyController.Instance.SpawnBeat(track, sequence.startTime + move.time, true);
                }
            }
        }

        public bool HasBeat(float time)
        {
            foreach (var range in beatTimes)
            {
                if (range.Contains(time))
                    return true;
            }
            return false;
        }
    }

    [CreateAssetMenu(fileName = "Dance Move Set", menuName = "Callarix/Dance Sequnce")]
    public class DanceSequence : ScriptableObject
    {
        public float startTime;
        public DanceMove[] moves;
    }
}
