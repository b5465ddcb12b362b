/*
 * Moves a GiftRun character along X in fixed steps and tracks its averaged speed. Start reads step
 * length, step time and target speed from the GiftRunController singleton and subscribes to its
 * left and right touch events. Each accepted tap tweens the position one step with DOTween. While
 * the game runs, FixedUpdate samples the X change into a rolling window and averages it into
 * CurrentStepSpeed, which AutoTap uses to keep stepping without taps.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace GiftRun
{
    public class Character : MonoBehaviour
    {
        private GiftRunController _controller;
        private float _targetStepSpeed;
        private float _currentStepSpeed;
        private float _stepLength;
        private float _stepTime;
        private bool autoWalk;
        private List<StepStruct> _stepDists;
        private StepState _currentStepState;
        /// <summary>
        /// -1 marks that no position has been recorded yet; the first sample then has zero
        /// distance.
        /// </summary>
        private float _lastPos = -1f;

        /// <summary>
        /// The averaged speed the character is currently travelling at.
        /// </summary>
        public float CurrentStepSpeed
        {
            get { return _currentStepSpeed; }
        }

        public int SmoothingSamples { get; set; }

        private void Start()
        {
            _controller = GiftRunController.Instance;
            transform.position = _controller.StartPos;
            _controller.OnScreenLeftTouch.AddListener(OnLeftTouch);
            _controller.OnScreenRightTouch.AddListener(OnRightTouch);
            _targetStepSpeed = _controller.TargetStepSpeed;
            _stepLength = _controller.StepLength;
            _stepTime = _controller.StepTime;
            _stepDists = new List<StepStruct>();
        }


        public void OnLeftTouch()
        {
            // A repeated tap on the same side is ignored, so taps must alternate; the initial
            // Start state accepts either side first.
            if (_currentStepState == StepState.Left) return;
            _currentStepState = StepState.Left;
            Step();
        }


        public void OnRightTouch()
        {
            if (_currentStepState == StepState.Right) return;
            _currentStepState = StepState.Right;
            Step();
        }


        private void UpdateStepSpeed()
        {
            if (_lastPos == -1f) _lastPos = transform.position.x;
            var distance = _lastPos - transform.position.x;
            _lastPos = transform.position.x;
            AddSample(distance);
            _currentStepSpeed = AverageSpeed();
        }


        private void AddSample(float distance)
        {
            // Every sample is timed with Time.fixedDeltaTime, even when Step calls this from a
            // touch outside FixedUpdate. Past 200 entries, the oldest are dropped.
            _stepDists.Add(new StepStruct(distance, Time.fixedDeltaTime));
            while (_stepDists.Count > 200) _stepDists.RemoveAt(0);
        }


        private float AverageSpeed()
        {
            var totalDistance = 0f;
            var totalTime = 0f;
            foreach (var sample in _stepDists)
            {
                totalDistance += sample.distance;
                totalTime += sample.deltaTime;
            }
            // Average speed is total distance over total time. Example: 200 samples of 0.02 s give
            // 4 s, so a summed distance of 8 averages to 2 per second. A sample is always added
            // before this is called, so the list is never empty here.
            return totalDistance / totalTime;
        }


        private void Step()
        {
            UpdateStepSpeed();
            transform.DOMoveX(transform.position.x + _stepLength, _stepTime);
        }


        public void AutoTap()
        {
            autoWalk = true;
        }


        private void UpdateAutoTap()
        {
            // With a target of 2, auto-stepping pauses at speeds of 3.2 or more and steps when the
            // average falls below 3.0.
            if (_currentStepSpeed >= 1.6f * _targetStepSpeed) return;

            AddSample(_lastPos - transform.position.x);
            if (AverageSpeed() < 1.5f * _targetStepSpeed) Step();
        }


        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Finish"))
                _controller.ReachedEndZone();
        }


        private void FixedUpdate()
        {
            if (!GiftRunController.Instance.IsGameRunning) return;
            UpdateStepSpeed();
            if (autoWalk) UpdateAutoTap();
        }


        private struct StepStruct
        {
            public float distance;
            public float deltaTime;

            public StepStruct(float dis, float delta)
            {
                distance = dis;
                deltaTime = delta;
            }
        }


        private enum StepState
        {
            Start,
            Left,
            Right
        }
    }
}
