/*
 * Enumerates notification permission states, with NotDetermined as the default zero value.
 */
using UnityEngine;

public enum OSNotificationPermission
{
    NotDetermined,
    Authorized,
    Denied
}
