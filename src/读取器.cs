using UnityEngine;

public class 音符信息
{
    //音符类型
    public int 音符类型;
    //出现时间
    public float 出现时间;
    //出现位置
    public Vector3 出现位置;
}

public class 读取器 : MonoBehaviour
{
    //音符
    public 音符信息[] 音符;
    //谱子
    public TextAsset 谱子;
    //音符序列
    public Transform[] 音符序列表;
    //初步分割
    private string[] 初步分割;
    //计时器
    private float 计时器;
    //间隔速度
    public float 间隔 = 1f;

    public void 读取()
    {
        //将谱子分成行
        初步分割 = 谱子.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        音符 = new 音符信息[初步分割.Length];
        //再将每行分成4块
        for (int i = 0; i < 初步分割.Length; i += 1)
        {
            音符[i] = new 音符信息();
            string[] 信息块 = 初步分割[i].Split(',');
            //读取时间
            音符[i].出现时间 = float.Parse(信息块[0]);
            //读取位置
            音符[i].出现位置 = new Vector3(float.Parse(信息块[1]) * 间隔, float.Parse(信息块[2]) * 间隔, 0f);
            //读取音符类型
            音符[i].音符类型 = int.Parse(信息块[3]);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        读取();
    }

    // Update is called once per frame
    void Update()
    {
        //增加计时器
        this.计时器 += Time.deltaTime;

        //如果符合音符的出现时间，则生成一个符合类型的音符
        for (int i = 0; i < 音符.Length; i += 1)
        {
            if (音符[i].出现时间 <= this.计时器)
            {
                Instantiate(音符序列表[音符[i].音符类型], 音符[i].出现位置, transform.rotation);
                //生成过的音符不再生成
                音符[i].出现时间 = float.PositiveInfinity;
            }
        }
    }
}
