// Unity の代わり (スタンドイン): エンジンのフレームループ。例とテストがフレームを進める
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        // シーンを名前で組み立てる (シーンファイルの役)
        public static System.Action<string> BuildScene;
        static double time;
        static List<(GameObject owner, IEnumerator routine, double due)> routines = new List<(GameObject, IEnumerator, double)>();
        static GameObject dragged;

        // 1 フレーム: シーンの読み込み, Start, FixedUpdate, 接触, OnMouseDrag, Update, 期限の来たコルーチン・Invoke・Destroy
        public static void Frame()
        {
            SceneManager.Load();
            List<MonoBehaviour> all = GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            all.ForEach(b => Run(b, null, null));
            all.ForEach(b => Run(b, "FixedUpdate", null));
            Physics.Step();
            if (Input.GetMouseButtonDown(0))
            {
                dragged = Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, float.PositiveInfinity) ? hit.collider.gameObject : null;
            }
            if (Input.GetMouseButton(0) && dragged != null)
            {
                Send(dragged, "OnMouseDrag", null);
            }
            all.ForEach(b => Run(b, "Update", null));
            foreach (var r in routines.ToList())
            {
                if (r.due <= time + 1e-4 && routines.Remove(r) && !r.owner.removed)
                {
                    Schedule(r.owner, r.routine);
                }
            }
            Input.before = (bool[])Input.mouseButtons.Clone();
            Input.axes.Clear();
            time += Time.deltaTime;
        }

        // 次の yield まで進め、待つ時間の後にまた進める
        internal static void Schedule(GameObject owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                routines.Add((owner, routine, time + (routine.Current is WaitForSeconds w ? w.seconds : Time.deltaTime)));
            }
        }

        // 有効なオブジェクトの有効なスクリプトにメッセージを名前で送る
        internal static void Send(GameObject target, string message, object arg)
        {
            target.components.OfType<MonoBehaviour>().ToList().ForEach(b => Run(b, message, arg));
        }

        static void Run(MonoBehaviour b, string message, object arg)
        {
            if (!b.enabled || !b.gameObject.live)
            {
                return;
            }
            if (!b.started)
            {
                b.started = true;
                Call(b, "Start", null);
            }
            if (message != null)
            {
                Call(b, message, arg);
            }
        }

        // 例外はログに出し、フレームは続ける
        internal static void Call(MonoBehaviour b, string message, object arg)
        {
            MethodInfo method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                // Only the inner exception's type name and message are logged here, while Unity
                // logs the whole exception with its stack trace as an error.
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }
}
