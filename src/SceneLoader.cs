/*
 * Loads build scene 2 in the background while a slider and a percentage text show progress,
 * holding back activation until loading reaches its 0.9 mark.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
    public Text progress;
    public float progressValue = 0;
    public Slider slider;

    [Tooltip("下个场景的名字")]
    public string nextSceneName;

    AsyncOperation async;


    // Use this for initialization
    void Start()
    {
        StartCoroutine("LoadScene");
    }

    //显示
    IEnumerator LoadScene()
    {

        //异步加载场景
        async = SceneManager.LoadSceneAsync(2);
        //阻止当加载完成自动切换
        async.allowSceneActivation = false;
        //加载未完成显示加载进度
        while (!async.isDone)
        {
            //如果加载度小于0.9保持正常
            if (async.progress < 0.9f)
            {
                // With activation held back, Unity's reported progress stops at 0.9, so this
                // branch only covers the loading phase.
                progressValue = async.progress;
            }
            //如果加载好显示100%进入游戏
            else
            {
                progressValue = 1f;
            }
            //把进度条赋值
            slider.value = progressValue;
            //进度的显示百分比
            progress.text = (int)(slider.value * 100) + " %";
            //如果进度满了
            if (progressValue >= 0.9)
            {
                // Reached only once progressValue has been set to 1 above; allowing activation
                // lets isDone turn true and ends the loop.
                async.allowSceneActivation = true;
            }
            yield return null;
        }
    }

}
