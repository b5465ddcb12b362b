/**
 * @description	This enumeration is used to track and define event states. The most common state for events to
 * be in is "active", this state is used for all newly downloaded events as well as current existing events that have
 * yet to occur. As a phone runs through the verification routine to validate an event, it will be marked with a "buyout"
 * state if it is already detected to be old or if the user is running low on memory. Once the event's timer expires we can
 * change the state of the event to "over" which is used to defined an event that is no longer playable.
 */
public enum EventState
{
	/// <summary>
	/// The values are 0, 1 and 2 in declaration order, so an unset EventState is Active; reordering
	/// the members changes each state's underlying number.
	/// </summary>
	Active, BuyOut, Over
}
