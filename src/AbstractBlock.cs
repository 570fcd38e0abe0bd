/*
 * Base class of Block; it holds no members.
 */
using UnityEngine;

public abstract class AbstractBlock : MonoBehaviour
{
}
