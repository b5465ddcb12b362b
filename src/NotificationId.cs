/*
 * Gives the gift box and daily quest notifications fixed integer ids, 0 and 1.
 */
using TorvaRa;

public enum NotificationId
{
    GiftBox = 0,
    DailyQuest = 1
}
