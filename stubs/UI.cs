// Unity の代わり (スタンドイン): UI の部品、EventSystem、シーンの読み込み。描画はしない
using System.Linq;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// A plain field here, with no clamping to a range and no change event, unlike Unity's
        /// Slider.
        /// </summary>
        public float value;
    }

    public class Toggle : Behaviour
    {
        public bool isOn;
        public bool interactable = true;
    }
}

namespace UnityEngine.EventSystems
{
    // ポインタが UI の上かどうかはホストが言う
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        public bool pointerOverGameObject;

        public bool IsPointerOverGameObject()
        {
            return pointerOverGameObject;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active;
        static string loading;

        // 読み込みは次のフレームの初め
        public static void LoadScene(string sceneName)
        {
            loading = sceneName;
        }

        // 前のシーンのオブジェクトをすべて外し、ホストに名前で組み立てさせる
        internal static void Load()
        {
            if (loading != null)
            {
                GameObject.scene.ToList().ForEach(g => g.Remove());
                active.name = loading;
                loading = null;
                Host.BuildScene(active.name);
            }
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
