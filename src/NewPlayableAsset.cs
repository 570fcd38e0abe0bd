/*
 * Timeline clip asset that builds a new DUIHUA behaviour each time the graph creates the clip's
 * playable, copying in the dialog Text reference, the string, the stop flag and the director.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

[System.Serializable]
public class NewPlayableAsset : PlayableAsset
{
    [Header("对话框")]
    public ExposedReference<Text> dialog;
    [Multiline(3)]
    public string dialogStr;
    /// <summary>
    /// Copied into DUIHUA's IsStopped.
    /// </summary>
    public bool IsStoped;
    public PlayableDirector Director;
    public string s;
    public override Playable CreatePlayable(PlayableGraph graph, GameObject go)
    {
        var newPlayable = new DUIHUA();
        newPlayable.dialog = dialog;
        newPlayable.dialogStr = dialogStr;
        newPlayable.IsStopped = IsStoped;
        newPlayable.pd = Director;
        return ScriptPlayable<DUIHUA>.Create(graph, newPlayable);
    }
}
