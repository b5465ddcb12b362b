/*
 * Runs a matching minigame: each round shows one figure on the envelope, and the player taps the
 * mailbox that belongs to it. InitGame deals distinct mailbox sprites to the renderers and
 * records, per box, the figure index that box stands for. TappedBox scores the tap or breaks the
 * streak and shows a status mark; DisableStatus then blocks taps for half a second before
 * StartNewRound picks the next figure. OnTimeUp turns the miss flag and the best streak into quest
 * progress.
 */
namespace _Callarix.MiniGames.InvitationMatch.Scripts
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Callarix;
    using System.Linq;
    using TorvaRa;

    public class InvitationMatchController : GameController
    {
        [SerializeField]
        private Sprite[] callarixImages;
        [SerializeField]
        private Sprite[] mailboxes;
        [SerializeField]
        private SpriteRenderer[] mailboxRenderers;
        [SerializeField]
        private SpriteRenderer[] mailboxStatus;
        [SerializeField]
        private SpriteRenderer envelopeImage;
        [SerializeField]
        private Transform envelope;
        [SerializeField]
        private Sprite correct;
        [SerializeField]
        private Sprite incorrect;
        [SerializeField]
        private ParticleSystem particles;

        private List<int> mailboxInfo;
        private int currentShopkin;
        private bool allowedToTap = true;
        private bool hasMissed;

        private int streak;
        private int maxStreak;

        protected override void InitGame()
        {
            base.InitGame();

            coinsSpawned = 0;

            mailboxInfo = new List<int>();

            List<Sprite> boxesLeft = mailboxes.ToList();
            // Each box takes a sprite removed from boxesLeft, so no sprite repeats; mailboxes
            // needs at least as many entries as mailboxRenderers.
            foreach (SpriteRenderer renderer in mailboxRenderers)
            {
                Sprite randomBox = boxesLeft.RandomItem();
                boxesLeft.Remove(randomBox);
                renderer.sprite = randomBox;

                // The mailbox sprite's index in mailboxes is the index in callarixImages of the
                // figure that belongs to that box.
                mailboxInfo.Add(Util.GetItemIndex(mailboxes, randomBox));
            }
        }

        public void Update()
        {
            UpdateTimeLeft();
        }

        protected override void StartGame()
        {
            base.StartGame();
            StartNewRound();
        }

        private void StartNewRound()
        {
            // The draw repeats until the figure has a box on screen and differs from the previous
            // one, so fewer than two distinct box figures would make it loop forever. Because
            // currentShopkin starts at 0, figure 0 can't open the first round.
            int previousShopkin = currentShopkin;
            do
            {
                currentShopkin = Random.Range(0, callarixImages.Length);
            } while (!mailboxInfo.Contains(currentShopkin) || currentShopkin == previousShopkin);

            envelopeImage.sprite = callarixImages[currentShopkin];
        }

        private IEnumerator DisableStatus(SpriteRenderer renderer)
        {
            // Taps are refused while the mark shows, and the next round starts only after it
            // hides.
            allowedToTap = false;
            renderer.enabled = true;
            yield return new WaitForSeconds(0.5f);
            renderer.enabled = false;

            allowedToTap = true;
            StartNewRound();
        }

        protected override void OnTimeUp()
        {
            base.OnTimeUp();

            if (hasMissed)
            {
                QuestController.Instance.ResetProgress(ObjectiveType.InvitationMatch_AllCorrectInARow);
            }
            else
            {
                QuestController.Instance.AddProgressCurrentGame(ObjectiveType.InvitationMatch_AllCorrect, 1);
                QuestController.Instance.AddProgressCurrentGame(ObjectiveType.InvitationMatch_AllCorrectInARow, 1);
            }

            // The streak still running at time-up is folded into the best streak before it is
            // reported.
            if (streak > maxStreak)
            {
                maxStreak = streak;
            }

            QuestController.Instance.AddProgressCurrentGame(ObjectiveType.InvitationMatch_CorrectInvsInARow, maxStreak);
        }
        public void TappedBox(int id)
        {
            if (!IsGameRunning || !allowedToTap)
            {
                return;
            }

            // id is a mailbox index into mailboxInfo, mailboxStatus and mailboxRenderers alike.
            if (currentShopkin == mailboxInfo[id])
            {
                score += 10;
                QuestController.Instance.AddProgressCurrentGame(ObjectiveType.InvitationMatch_CorrectInvs, 1);
                streak ++;

                mailboxStatus[id].sprite = correct;

                // A coin needs the percent roll, coins enabled and the cap not yet reached; the
                // particles play at the box, moved 2 units along z.
                bool didRollSpawnCoin = (Random.Range(0, 100) < coinSpawnChance);
                if (didRollSpawnCoin && canSpawnCoins && coinsSpawned < coinsToSpawn)
                {
                    particles.transform.position = mailboxRenderers[id].transform.position;
                    particles.transform.position += new Vector3(0, 0, 2);
                    particles.Play();
                    IncreaseCoins(1);
                    coinsSpawned ++;
                }
            }
            else
            {
                mailboxStatus[id].sprite = incorrect;
                hasMissed = true;

                // The best streak is saved before the streak is reset.
                if (streak > maxStreak)
                {
                    maxStreak = streak;
                }

                streak = 0;
            }

            StartCoroutine(DisableStatus(mailboxStatus[id]));
            SetScore(score);
        }
    }
}
