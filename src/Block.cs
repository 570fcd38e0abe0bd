/*
 * Block is a concrete AbstractBlock that adds no members of its own.
 */
using UnityEngine;

public class Block : AbstractBlock
{

}
