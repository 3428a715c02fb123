/*
 * Declares a Switchable subclass that adds no members of its own.
 */
using System;

[Serializable]
public class drainSwitch : Switchable
{
}
