using UnityEngine;
/// <summary>
/// Shared by characters and arrows. The damage scripts lower HP, and the placement scripts read
/// Cost.
/// </summary>
public class CharaStatus : MonoBehaviour
{
    // 最大HP
    public int HP = 100;
    //歩く速度
    public float speed = 0.1f;
    //攻撃力
    public int Atk = 20;
    //キャラクターのコスト
    public int Cost = 10;
}
