/*
 * Fixed animation data stored as pairs of an animator trigger name and a duration number, in one
 * set for the character and one for bags. Shared start and target positions for the character and
 * settings for the tutorial hand sit alongside them.
 */
using UnityEngine;

namespace Callarix.SmallMart
{
    /// <summary>
    /// A value type with readonly static instances, so callers get copies and cannot change the
    /// shared entries.
    /// </summary>
    public struct ObralioAnimation
    {
        /// <summary>
        /// Must match the Animator's trigger parameter name exactly, including case.
        /// </summary>
        public string trigger;
        /// <summary>
        /// Kept next to the trigger so the name and its length travel together.
        /// </summary>
        public float duration;
        
        public ObralioAnimation(string trigger, float duration)
        {
            this.trigger = trigger;
            this.duration = duration;
        }
    }
    
    /// <summary>
    /// Animation Reference for Callarix
    /// </summary>
    public static class ObralioAnimations
    {
        public static readonly ObralioAnimation Fly = new ObralioAnimation("Fly", .5f);
        public static readonly ObralioAnimation FlyTumble = new ObralioAnimation("FlyTumble", 1f);
        public static readonly ObralioAnimation Land = new ObralioAnimation("Land", .933f);
        public static readonly ObralioAnimation LandFail = new ObralioAnimation("LandFail", 3.467f);
        public static readonly ObralioAnimation LandFailShort = new ObralioAnimation("LandFailShort", 1.667f);
        public static readonly ObralioAnimation JumpStart = new ObralioAnimation("JumpStart", .8f);
        public static readonly ObralioAnimation JumpLand = new ObralioAnimation("JumpLand", 0.7f);
        public static readonly ObralioAnimation JumpPose = new ObralioAnimation("JumpPose", 0.033f);
        public static readonly ObralioAnimation WalkStart = new ObralioAnimation("WalkStart", 0.633f);
        public static readonly ObralioAnimation Disappointed = new ObralioAnimation("Disappointed", 2.233f);
        public static readonly ObralioAnimation RightJumpStart = new ObralioAnimation("RightJumpStart", 0.8f);
        public static readonly ObralioAnimation SimpleSelect = new ObralioAnimation("SimpleSelect", 0.4f);
        public static readonly ObralioAnimation LandFailTurnRight = new ObralioAnimation("LandFailTurnRight", 2.167f);
        public static readonly ObralioAnimation LandFailBackTurnRight = new ObralioAnimation("LandFailBackTurnRight", 1.633f);
        public static readonly ObralioAnimation ShortLandTurnRight = new ObralioAnimation("ShortLandTurnRight", 0.867f);
        public static readonly ObralioAnimation JumpInSmallMart = new ObralioAnimation("JumpInSmallMart", 0.333f);
        public static readonly ObralioAnimation LandFail02 = new ObralioAnimation("LandFail02", 0.833f);
        public static readonly ObralioAnimation FlyBackwardsTumble = new ObralioAnimation("FlyBackwardsTumble", 1.0f);
        public static readonly ObralioAnimation FlySuperman = new ObralioAnimation("FlySuperman", .667f);
        public static readonly ObralioAnimation JumpOffCheckout = new ObralioAnimation("JumpOffCheckout", 1.2f);
    }
    
    /// <summary>
    /// Animation Reference for Bags
    /// </summary>
    public static class BagAnimations
    {
        /// <summary>
        /// The field name Wiggle1 differs from its trigger string "Wiggle01". Code refers to the
        /// field, while the Animator sees the string.
        /// </summary>
        public static readonly ObralioAnimation Wiggle1 = new ObralioAnimation("Wiggle01", 1.133f);
        public static readonly ObralioAnimation Wiggle2 = new ObralioAnimation("Wiggle02", 0.667f);
        public static readonly ObralioAnimation CallarixDropIn = new ObralioAnimation("CallarixDropIn", .7f);
        public static readonly ObralioAnimation ReactLeft = new ObralioAnimation("ReactLeft", 0.517f);
        public static readonly ObralioAnimation ReactRight = new ObralioAnimation("ReactRight", 0.5f);
        public static readonly ObralioAnimation MoveStartL = new ObralioAnimation("MoveStartL", 0.267f);
        public static readonly ObralioAnimation MoveStartR = new ObralioAnimation("MoveStartR", 0.267f);
    }
    
    public static class ObralioProperties
    {
        /// <summary>
        /// Both positions share this y, so the character starts and ends on the same ground line.
        /// </summary>
        public const float GROUND_HEIGHT = -0.3f;
        /// <summary>
        /// Pool instances are created at InitialPosition. OnTimeUpRoutine compares the current
        /// character's position to TargetPosition with Unity's approximate Vector3 equality.
        /// </summary>
        public readonly static Vector3 InitialPosition = new Vector3(-3, GROUND_HEIGHT, 0);

        public readonly static Vector3 TargetPosition = new Vector3(3.5f, GROUND_HEIGHT, 0);
    }

    public static class TutorialProperties
    {
        /// <summary>
        /// SCALE goes to TutorialHand.Scale in InitGame. INACTIVITY_DURATION is the idle time
        /// before the hint appears, and MOVE_DURATION is how long the hand takes to drag.
        /// </summary>
        public const float SCALE = 1.6f;
        public const float SCALE_DURATION = 1;
        public const float MOVE_DURATION = 1;
        public const float INACTIVITY_DURATION = 5;

        /// <summary>
        /// The hand moves from HandPosition to EndHandPosition, rightward and upward. That is the
        /// direction IsThrowDirectionValid accepts, since both components are positive.
        /// </summary>
        public readonly static Vector3 HandPosition = new Vector3(2.5f, -1f, 0);
        public readonly static Vector3 EndHandPosition = new Vector3(5, 1f, 0);
    }
}
