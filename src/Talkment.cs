/*
 * Dialogue asset holding an array of lines, a Tag, and NextOne linking to the following entry.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "new Talkment", menuName = "#New Talkment")]
public class Talkment : ScriptableObject
{
    [TextArea]
    public string[] 内容;
    public Talkment NextOne;
    public string Tag;
}
