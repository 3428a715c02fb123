/*
 * Start menu camera states: moving to a screen, arrived at it, or stationary.
 */
using System;

[Serializable]
public enum cameraTransitionStates
{
	movingToMainMenu,
	movingToLevelSelect,
	movingToOptions,
	stationary,
	atMainMenu,
	atLevelSelect,
	atOptions,
}
