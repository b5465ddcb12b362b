/*
 * Turns mouse drags or touch swipes into four-way movement for a FashionParadePlayer. Update runs
 * the handler chosen by inputType, but only while isActive is set. Each handler stops unless
 * FashionParadeGameController reports the game running. A press stores its start position and time
 * in fields shared with the release frame. On release, the drag vector is normalized, turned into
 * an angle snapped to a multiple of 90 degrees, and passed to player.MovePlayer.
 */
using System;
using UnityEngine;

namespace Callarix
{
    public class FashionParadeInputManager : MonoBehaviour
    {
        #region SerializedVariables

        [SerializeField] private FashionParadePlayer player;

        public bool isActive = false;

        public InputMethod inputType;

        #endregion


        #region NonSerializedVariables

        private Vector2 _startPressPosition;

        private Vector2 _endPressPosition;

        private Vector2 _currentSwipe;

        private float _buttonDownPhaseStart;

        /// <summary>
        /// Minimum hold time in seconds: a release counts only when strictly more than this has
        /// passed since the press, so shorter taps send no move.
        /// </summary>
        public float tapInterval;

        #endregion


        #region MonobehaviourEvents

        private void Awake()
        {
        }


        private void Update()
        {
            if (isActive)
            {
                if (inputType == InputMethod.MouseInput) MouseInput();
                else if (inputType == InputMethod.TouchInput) TouchInput();
            }
        }

        #endregion


        #region InputManagerMethods

        private void MouseInput()
        {
            if (!FashionParadeGameController.Instance.IsGameRunning) return;

            if (Input.GetMouseButtonDown(0))
            {
                _startPressPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                _buttonDownPhaseStart = Time.time;
            }

            if (Input.GetMouseButtonUp(0) && Time.time - _buttonDownPhaseStart > tapInterval)
            {
                _endPressPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                _currentSwipe = new Vector2(_endPressPosition.x - _startPressPosition.x, _endPressPosition.y - _startPressPosition.y);
                _currentSwipe.Normalize();
                // A release at the press position normalizes to a zero vector and is dropped
                // instead of producing an angle.
                if (_currentSwipe == Vector2.zero) return;
                // Negating y makes upward swipes give negative angles. The degrees are divided by
                // 90, rounded and multiplied back. Example: swipe (0.8, 0.6) gives atan2(-0.6,
                // 0.8) ≈ -36.9°, which is about -0.41 steps and rounds to 0; a straight upward
                // swipe gives -90.
                var angle = Mathf.Round((Mathf.Atan2(-_currentSwipe.y, _currentSwipe.x) * Mathf.Rad2Deg) / 90) * 90;
                player.MovePlayer(angle);
            }
        }


        private void TouchInput()
        {
            if (!FashionParadeGameController.Instance.IsGameRunning) return;

            // All touches share the same start, end and time fields, so with several fingers a
            // later Began overwrites an earlier press.
            foreach (var touch in Input.touches)
            {
                if (touch.phase == TouchPhase.Began)
                {
                    _startPressPosition = touch.position;
                    _endPressPosition = touch.position;
                    _buttonDownPhaseStart = Time.time;
                }
                else if (touch.phase == TouchPhase.Moved)
                {
                    _endPressPosition = touch.position;
                }
                else if (touch.phase == TouchPhase.Ended && Time.time - _buttonDownPhaseStart > tapInterval)
                {
                    _endPressPosition = new Vector2(touch.position.x, touch.position.y);
                    _currentSwipe = new Vector2(_endPressPosition.x - _startPressPosition.x, _endPressPosition.y - _startPressPosition.y);
                    _currentSwipe.Normalize();
                    // continue, not return, so the remaining touches in this frame are still
                    // handled.
                    if (_currentSwipe == Vector2.zero) continue;
                    var angle = Mathf.Round((Mathf.Atan2(-_currentSwipe.y, _currentSwipe.x) * Mathf.Rad2Deg) / 90) * 90;
                    player.MovePlayer(angle);
                }
            }
        }


        #endregion
    }
}
