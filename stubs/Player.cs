// Stand-in for Unity: the host's side of the player, for the example and the tests. What Unity's
// player does outside the scripts: the scenes the build knows, the frames of the player loop, input
// as the OS gives it (in screen pixels), the EventSystem's pointer events on UI objects, and what the
// game handed to the system (URLs opened, quit, the texts IMGUI drew last frame).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 60f;

        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static readonly List<string> opened = new List<string>();
        public static bool quit;

        public static IReadOnlyList<string> guiTexts { get { return Engine.drawn; } }

        // A scene the build knows: build creates the scene's objects with the Unity API.
        public static void AddScene(string name, Action build) { Engine.scenes[name] = build; }

        public static void Frame(float deltaTime = FrameTime) { Engine.Frame(deltaTime); }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 0.001); i > 0; i--) Frame();
        }

        public static void MouseDown(Vector2 position) { Input.Press(position); }
        public static void MouseMove(Vector2 position) { Input.mousePoint = position; }
        public static void MouseUp(Vector2 position) { Input.Release(position); }

        public static void Touch(Vector2 position, TouchPhase phase)
        {
            Input.touchList.Add(new Touch { position = position, phase = phase });
        }

        public static void KeyDown(KeyCode key, char character = '\0')
        {
            Input.keysDown.Add(key);
            Engine.events.Add(new Event { type = EventType.KeyDown, keyCode = key, character = character });
        }

        public static void Type(string text)
        {
            foreach (char c in text) Engine.events.Add(new Event { type = EventType.KeyDown, character = c });
        }

        // As the EventSystem does: pointer down then up to the object's handlers, then its Button.
        public static void Click(GameObject target)
        {
            if (!target.activeInHierarchy) return;
            PointerDown(target);
            PointerUp(target);
            // Unity's Button ignores a click unless it is also interactable. This stub has no such
            // check and invokes any active, enabled Button.
            foreach (Button button in target.GetComponents<Button>())
                if (button.isActiveAndEnabled) Guard(() => button.onClick.Invoke());
        }

        public static void PointerDown(GameObject target)
        {
            Send<IPointerDownHandler>(target, (h, data) => h.OnPointerDown(data));
        }

        public static void PointerUp(GameObject target)
        {
            Send<IPointerUpHandler>(target, (h, data) => h.OnPointerUp(data));
        }

        public static void PointerExit(GameObject target)
        {
            Send<IPointerExitHandler>(target, (h, data) => h.OnPointerExit(data));
        }

        static void Send<T>(GameObject target, Action<T, PointerEventData> send)
        {
            if (!target.activeInHierarchy) return;
            var data = new PointerEventData();
            foreach (T handler in target.GetComponents<T>())
                if ((handler as Behaviour).isActiveAndEnabled) Guard(() => send(handler, data));
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogError(e); }
        }

        // Unloads everything: every object, scene, coroutine, Invoke and input; PlayerPrefs stay.
        public static void Reset()
        {
            Engine.Reset();
            opened.Clear();
            quit = false;
            platform = RuntimePlatform.LinuxPlayer;
            Screen.SetResolution(1280, 720, true);
        }
    }
}
