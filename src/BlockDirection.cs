using UnityEngine;

/*
 * class BlockDirection 
 * 
 */
public class BlockDirection : Block
{
}
