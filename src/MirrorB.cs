/*
 * Mirror subtype with no members of its own, so Mirror's behavior applies unchanged.
 */
using UnityEngine;

public class MirrorB : Mirror {

}
