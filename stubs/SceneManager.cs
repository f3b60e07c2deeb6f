// Stand-in for Unity's scene handling and player loop: the host builds a new scene in code and
// runs it one frame at a time.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        public GameObject[] GetRootGameObjects() {
            return GameObject.scene.FindAll(o => o.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager {
        public static Scene GetActiveScene() {
            return new Scene();
        }

        /// <summary>
        /// A new scene replaces the old one, the engine's statics included.
        /// </summary>
        public static void NewScene() {
            GameObject.scene.Clear();
            Physics2D.colliders.Clear();
            Input.mousePosition = Vector3.zero;
            Input.SetFrame(false, false, false);
            Application.quitRequested = false;
        }

        /// <summary>
        /// One frame: Start once on each behaviour active in the hierarchy, then Update on each,
        /// then OnMouseOver on each whose object's collider holds the pointer. What is made, shown,
        /// hidden or destroyed during the frame is handled from the next frame.
        /// </summary>
        public static void RunFrame() {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject o in GameObject.scene) {
                if (o.activeInHierarchy) {
                    foreach (Component component in o.components) {
                        if (component is MonoBehaviour) {
                            behaviours.Add((MonoBehaviour)component);
                        }
                    }
                }
            }
            foreach (MonoBehaviour behaviour in behaviours) {
                if (!behaviour.started) {
                    behaviour.started = true;
                    SceneManager.Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours) {
                SceneManager.Call(behaviour, "Update");
            }
            Camera camera = Camera.main;
            if (camera == null) {
                return;
            }
            Vector3 pointer = camera.ScreenToWorldPoint(Input.mousePosition);
            foreach (MonoBehaviour behaviour in behaviours) {
                Collider2D collider = behaviour.GetComponent<Collider2D>();
                if (collider != null && collider.Contains(new Vector2(pointer.x, pointer.y))) {
                    SceneManager.Call(behaviour, "OnMouseOver");
                }
            }
        }

        private static void Call(MonoBehaviour behaviour, string method) {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (found != null) {
                found.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
        }
    }
}
