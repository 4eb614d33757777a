/*
 * WarpIn subtype that adds nothing and keeps all WarpIn behaviour.
 */
using UnityEngine;

public class WarpInMovable : WarpIn {

}
