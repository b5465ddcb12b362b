/*
 * Serializable Unity event carrying an exit door and the Obralio involved.
 */
namespace Callarix.HomeWares
{
    using System;
    using UnityEngine.Events;


    [Serializable]
    public class HitDoorEvent : UnityEvent<ExitDoor, Obralio> { }
}
