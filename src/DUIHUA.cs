/*
 * Timeline behaviour built by NewPlayableAsset: when its clip plays, the dialog Text shows
 * dialogStr, and with IsStopped the director pd pauses until TouchResumer resumes it.
 */
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public class DUIHUA : PlayableBehaviour
{
    public ExposedReference<Text> dialog;
    public string dialogStr;
    public bool IsStopped;
    public PlayableDirector pd;

    public override void OnBehaviourPlay(Playable playable, FrameData info)
    {
        dialog.Resolve(playable.GetGraph().GetResolver()).text = dialogStr;
        if (IsStopped)
        {
            pd.Pause();
        }
    }
}
