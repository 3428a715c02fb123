/*
 * Names three layers, grafitti, lights and fadeout, and is marked Serializable.
 */
using System;

[Serializable]
public enum layeringNames
{
	grafitti,
	lights,
	fadeout,
}
