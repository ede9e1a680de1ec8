// Unity の代わり (スタンドイン): 箱の当たり判定、レイ、カメラの投影、アニメーターと音。物理の計算はしない
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal bool live => enabled && gameObject.live;
    }

    // オブジェクトの位置を中心にした軸に平行な箱
    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);
        /// <summary>
        /// The box ignores the transform's rotation and scale and has no center offset, unlike
        /// Unity, whose BoxCollider has a center and turns and scales with its transform.
        /// </summary>
        N.Vector3 min => (transform.position - size * 0.5f).n;
        N.Vector3 max => (transform.position + size * 0.5f).n;

        internal bool Overlaps(BoxCollider other)
        {
            N.Vector3 low = N.Vector3.Max(min, other.min), high = N.Vector3.Min(max, other.max);
            return low.X < high.X && low.Y < high.Y && low.Z < high.Z;
        }

        internal bool Hit(Ray ray, out float distance)
        {
            N.Vector3 t1 = (min - ray.origin.n) / ray.direction.n, t2 = (max - ray.origin.n) / ray.direction.n;
            N.Vector3 near = N.Vector3.Min(t1, t2), far = N.Vector3.Max(t1, t2);
            distance = System.MathF.Max(near.X, System.MathF.Max(near.Y, near.Z));
            return distance >= 0 && distance <= System.MathF.Min(far.X, System.MathF.Min(far.Y, far.Z));
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> solids = new HashSet<(BoxCollider, BoxCollider)>();
        static HashSet<(BoxCollider, BoxCollider)> triggers = new HashSet<(BoxCollider, BoxCollider)>();

        static List<BoxCollider> Colliders()
        {
            return GameObject.scene.SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.live).ToList();
        }

        /// <summary>
        /// The default mask of -1 includes every layer, unlike Unity, whose default skips the
        /// Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1)
        {
            hitInfo = default;
            foreach (BoxCollider c in Colliders())
            {
                if ((layerMask & 1 << c.gameObject.layer) != 0 && c.Hit(ray, out float d) && d <= maxDistance)
                {
                    maxDistance = d;
                    hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * d };
                }
            }
            return hitInfo.collider != null;
        }

        // 1 ステップの接触。今の当たり判定で組を決めてから、トリガー、衝突の順にメッセージを送る
        internal static void Step()
        {
            // Only OnTriggerEnter, OnCollisionEnter and OnCollisionStay are sent, and no Rigidbody
            // is needed. Unity also sends OnTriggerStay and the Exit messages, and it reports
            // contacts only when a Rigidbody is involved.
            List<System.Action> messages = new List<System.Action>();
            triggers = Touch(triggers, true, messages);
            solids = Touch(solids, false, messages);
            messages.ForEach(m => m());
        }

        static HashSet<(BoxCollider, BoxCollider)> Touch(HashSet<(BoxCollider, BoxCollider)> before, bool trigger, List<System.Action> messages)
        {
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            List<BoxCollider> all = Colliders();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    // 同じルートの下どうしは触れない
                    if ((a.isTrigger || b.isTrigger) != trigger || a.transform.root == b.transform.root || !a.Overlaps(b))
                    {
                        continue;
                    }
                    now.Add((a, b));
                    bool begins = !before.Contains((a, b));
                    if (trigger && begins)
                    {
                        messages.Add(() => Host.Send(a.gameObject, "OnTriggerEnter", b));
                        messages.Add(() => Host.Send(b.gameObject, "OnTriggerEnter", a));
                    }
                    else if (!trigger)
                    {
                        string message = begins ? "OnCollisionEnter" : "OnCollisionStay";
                        messages.Add(() => Host.Send(a.gameObject, message, new Collision { gameObject = b.gameObject }));
                        messages.Add(() => Host.Send(b.gameObject, message, new Collision { gameObject = a.gameObject }));
                    }
                }
            }
            return now;
        }
    }

    // 画面は 1920x1080、縦の視野角は 60 度の透視投影
    public class Camera : Behaviour
    {
        const float Width = 1920, Height = 1080;
        static readonly float Focal = Height / 2 / System.MathF.Tan(System.MathF.PI / 6);

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault()?.GetComponent<Camera>();

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(Width / 2 + p.x / p.z * Focal, Height / 2 + p.y / p.z * Focal, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = new Vector3((position.x - Width / 2) / Focal * position.z, (position.y - Height / 2) / Focal * position.z, position.z);
            return transform.position + transform.rotation * p;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
        }
    }

    // アニメーションは再生しない。bool を覚える
    public class Animator : Behaviour
    {
        internal Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class AudioClip : Object
    {
    }

    // 音は出さない。鳴らしたものを覚える
    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public AudioClip oneShot;

        public void Stop()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip)
        {
            oneShot = clip;
        }
    }
}
