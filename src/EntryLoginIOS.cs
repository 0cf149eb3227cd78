/*
 * Login step for iOS that inherits the base login behavior unchanged.
 */
using UnityEngine;

public class EntryLoginIOS : EntryLoginBase
{
}
