/*
 * WarpOut subtype that adds one mouse-press flag to WarpOut behaviour.
 */
using UnityEngine;

public class WarpOutMovable : WarpOut {
	bool mouseIsDownOn = false;
}
