/*
 * Holds a list of tag strings per object, set in the Inspector.
 */
using UnityEngine;

public class MyTagsSystem : MonoBehaviour
{
	public string[] myTags;
}
