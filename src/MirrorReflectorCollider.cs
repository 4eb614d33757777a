/*
 * EntityBase subtype with no members of its own.
 */
using UnityEngine;

public class MirrorReflectorCollider : EntityBase {

}
