// The commands of the start, one a line (blank lines and lines starting with # are skipped); each
// echoes "> command" first, then prints what it produces:
//   send OBJECT METHOD [ARG]   the host's UnitySendMessage (ARG is the rest of the line)
//   host METHOD ANSWER         the host's answer to that Java method from now on (ANSWER is the
//                              rest of the line, as the host settings give it: isLogin's JSON)
//   enter PATH [X] | exit PATH the pointer (gaze) enters / leaves the object at that hierarchy path
//   down PATH [X] | up PATH [X] | click PATH   pointer press, release, click on the object at PATH
//                              X: the point across the object the pointer falls on, a fraction of
//                              its width from the left (default 0.5); an up at a point drags there
//   key KEY                    a key held for one frame (Escape is the Android back key)
//   wait SECONDS               let frames run on the real clock
//   show [PATH]                the active objects under PATH (default: every root) with their texts
//                              and image names, <gaze> on gaze triggers, <button> on buttons, the
//                              turn of a turned object
//   pause on|off               the app goes to the background / comes back (OnApplicationPause)
//   head PITCH [YAW]           the headset turns the head to PITCH degrees above the horizon (below
//                              it if negative) and YAW degrees to the right, as its sensor would
//   drag X1 Y1 X2 Y2           a finger touches the screen at pixel (X1, Y1) (from the bottom left),
//                              moves to (X2, Y2) over DragFrames frames and lifts
// PATH is "Root/Child/..." (or a name); NAME#N picks the N-th (from 0) of the children named NAME,
// e.g. the grids' cells: PanelManager/ListPagePanel/Menu/listMenuGrid/menuPrefab(Clone)#2.
// Pointer events go through ExecuteEvents as the gaze/controller input module sends them: enter and
// exit to the object and its parents (up to the part shared with the object hovered before), down,
// up and click to the first handler up the hierarchy. A gaze "click" in this app is `enter` and a
// wait while the trigger fills.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace VeltaTia.App
{
    public class Commands
    {
        const string Usage = "commands: send OBJECT METHOD [ARG] | host METHOD ANSWER | enter PATH [X] | exit PATH | down PATH [X] | up PATH [X] | click PATH | key KEY | wait SECONDS | show [PATH] | pause on|off | head PITCH [YAW] | drag X1 Y1 X2 Y2";

        /// <summary>
        /// The frames a `drag` moves its finger over.
        /// </summary>
        const int DragFrames = 5;

        readonly TextWriter output;
        double waitUntil;
        int waitFrames;
        GameObject hovered;
        GameObject pressed;
        PointerEventData data;
        // The touches of the frames still to come of a `drag`, one frame's each.
        readonly Queue<Touch[]> touches = new Queue<Touch[]>();

        public Commands(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>
        /// Whether a `wait`, a `key` or a pointer event still holds the following commands back.
        /// </summary>
        public bool Waiting(double now)
        {
            return waitFrames > 0 || touches.Count > 0 || now < waitUntil;
        }

        /// <summary>
        /// Called by the loop after each frame.
        /// </summary>
        public void FrameDone()
        {
            if (waitFrames > 0)
            {
                waitFrames--;
            }
            if (touches.Count > 0)
            {
                Engine.SetTouches(touches.Dequeue());
            }
            // An object switched off under the gaze is no longer hit: the gaze rests on it again
            // only by a new enter (which then enters it anew, if it was switched on again).
            if (hovered != null && !hovered.activeInHierarchy)
            {
                hovered = null;
            }
        }

        public void Execute(string line, double now)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#"))
            {
                return;
            }
            output.WriteLine("> " + line);
            string[] parts = line.Split(new[] { ' ' }, 2);
            string verb = parts[0];
            string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
            try
            {
                switch (verb)
                {
                    case "send":
                        Send(rest);
                        break;
                    case "host":
                        Host(rest);
                        break;
                    case "enter":
                    case "exit":
                    case "down":
                    case "up":
                    case "click":
                        Pointer(verb, rest);
                        break;
                    case "key":
                        Key(rest);
                        break;
                    case "wait":
                        double seconds;
                        if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
                        {
                            output.WriteLine(Usage);
                            break;
                        }
                        waitUntil = now + seconds;
                        break;
                    case "show":
                        Show(rest);
                        break;
                    case "pause":
                        Engine.ApplicationPause(rest == "on");
                        break;
                    case "head":
                        Head(rest);
                        break;
                    case "drag":
                        Drag(rest);
                        break;
                    default:
                        output.WriteLine(Usage);
                        break;
                }
            }
            catch (Exception e)
            {
                output.WriteLine("Error: " + e);
            }
        }

        void Send(string rest)
        {
            string[] parts = rest.Split(new[] { ' ' }, 3);
            if (parts.Length < 2 || parts[0].Length == 0)
            {
                output.WriteLine(Usage);
                return;
            }
            string arg = parts.Length > 2 ? parts[2] : string.Empty;
            if (!Engine.SendMessage(parts[0], parts[1], arg))
            {
                output.WriteLine("no active object " + parts[0] + " with a method " + parts[1]);
            }
        }

        /// <summary>
        /// The host answers its Java method so from now on (a login or logout during the run).
        /// </summary>
        void Host(string rest)
        {
            string[] parts = rest.Split(new[] { ' ' }, 2);
            if (parts[0].Length == 0)
            {
                output.WriteLine(Usage);
                return;
            }
            AndroidJavaObject.HostAnswers[parts[0]] = parts.Length > 1 ? parts[1].Trim() : string.Empty;
        }

        /// <summary>
        /// The head of the camera rig turns as the headset's sensor would turn it (the engine's x
        /// rotation is positive below the horizon); the following commands wait one frame, in
        /// which GvrHead reads it.
        /// </summary>
        void Head(string rest)
        {
            string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float pitch;
            float yaw = 0f;
            if (parts.Length < 1 || parts.Length > 2
                || !float.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out pitch)
                || (parts.Length == 2 && !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out yaw)))
            {
                output.WriteLine(Usage);
                return;
            }
            GvrHead head = UnityEngine.Object.FindObjectOfType<GvrHead>();
            if (head == null)
            {
                output.WriteLine("no head");
                return;
            }
            head.transform.localRotation = Quaternion.Euler(-pitch, yaw, 0f);
            waitFrames = 1;
        }

        /// <summary>
        /// One finger, as the touch screen reports it: down at the start (Began) in the next frame,
        /// moved a step a frame to the end (Moved), lifted there (Ended), then no touch; the
        /// following commands wait until it is lifted.
        /// </summary>
        void Drag(string rest)
        {
            string[] parts = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            float[] xy = new float[4];
            for (int i = 0; i < xy.Length; i++)
            {
                if (parts.Length != xy.Length || !float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out xy[i]))
                {
                    output.WriteLine(Usage);
                    return;
                }
            }
            Vector2 from = new Vector2(xy[0], xy[1]);
            Vector2 to = new Vector2(xy[2], xy[3]);
            Engine.SetTouches(new Touch { position = from, phase = TouchPhase.Began });
            for (int i = 1; i <= DragFrames; i++)
            {
                touches.Enqueue(new[] { new Touch { position = from + (to - from) * ((float)i / DragFrames), phase = TouchPhase.Moved } });
            }
            touches.Enqueue(new[] { new Touch { position = to, phase = TouchPhase.Ended } });
            touches.Enqueue(new Touch[0]);
        }

        void Key(string rest)
        {
            KeyCode key;
            if (!Enum.TryParse(rest, true, out key))
            {
                output.WriteLine("unknown key " + rest);
                return;
            }
            Engine.PressKey(key);
            // The key is down during the next frame; the following commands wait for it.
            waitFrames = 1;
        }

        #region Pointer

        void Pointer(string verb, string path)
        {
            // enter, down and up take a point across the object after the path (a fraction of its
            // width, from its left edge); else the pointer falls on its middle.
            float across = 0.5f;
            bool atPoint = false;
            float given;
            int space = path.LastIndexOf(' ');
            if ((verb == "enter" || verb == "down" || verb == "up") && space > 0
                && float.TryParse(path.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out given))
            {
                across = given;
                path = path.Substring(0, space).TrimEnd();
                atPoint = true;
            }
            GameObject target = Scene.Find(path);
            if (target == null)
            {
                output.WriteLine("no object at " + path);
                return;
            }
            if (!target.activeInHierarchy)
            {
                output.WriteLine(path + " is not active");
                return;
            }
            // The raycaster passes over what a group above blocks.
            if (verb != "exit" && target.GetComponentsInParent<CanvasGroup>(false).Any(g => g.enabled && !g.blocksRaycasts))
            {
                output.WriteLine(path + " does not take the pointer (a group over it blocks it)");
                return;
            }
            // The input module delivers the event during a frame: the following commands wait
            // for that frame to run (so a trigger switched on by this event has started).
            waitFrames = 1;
            // The module keeps one pointer's data, its raycast on the point the pointer falls on.
            if (data == null)
            {
                data = new PointerEventData(EventSystem.current);
            }
            RectTransform rect = (RectTransform)target.transform;
            data.pointerCurrentRaycast = new RaycastResult
            {
                gameObject = target,
                worldPosition = rect.TransformPoint(new Vector3(rect.rect.xMin + rect.rect.width * across, rect.rect.center.y, 0f)),
            };
            data.pointerEnter = hovered;
            data.pointerPress = pressed;
            switch (verb)
            {
                case "enter":
                    Enter(target, data);
                    break;
                case "exit":
                    foreach (GameObject go in Chain(target, null))
                    {
                        ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
                    }
                    if (hovered != null && (hovered == target || IsUnder(hovered, target)))
                    {
                        hovered = null;
                    }
                    break;
                case "down":
                    pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
                    Report(verb, pressed);
                    break;
                case "up":
                    // A pointer released at a point has dragged there while pressed.
                    if (atPoint && pressed != null)
                    {
                        ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.dragHandler);
                    }
                    Report(verb, ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerUpHandler));
                    pressed = null;
                    break;
                case "click":
                    Report(verb, ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler));
                    break;
            }
        }

        /// <summary>
        /// As the input module does when the pointer moves from the hovered object to the target:
        /// exit to the old object and its parents, enter to the new object and its parents, both up
        /// to (not including) the parent they share.
        /// </summary>
        void Enter(GameObject target, PointerEventData data)
        {
            GameObject shared = null;
            if (hovered != null)
            {
                List<GameObject> targetChain = Chain(target, null);
                foreach (GameObject go in Chain(hovered, null))
                {
                    if (targetChain.Contains(go))
                    {
                        shared = go;
                        break;
                    }
                }
                foreach (GameObject go in Chain(hovered, shared))
                {
                    ExecuteEvents.Execute(go, data, ExecuteEvents.pointerExitHandler);
                }
            }
            data.pointerEnter = target;
            foreach (GameObject go in Chain(target, shared))
            {
                ExecuteEvents.Execute(go, data, ExecuteEvents.pointerEnterHandler);
            }
            hovered = target;
        }

        /// <summary>
        /// The object and its parents, up to (not including) stop.
        /// </summary>
        static List<GameObject> Chain(GameObject from, GameObject stop)
        {
            List<GameObject> chain = new List<GameObject>();
            for (Transform t = from.transform; t != null; t = t.parent)
            {
                if (stop != null && t.gameObject == stop)
                {
                    break;
                }
                chain.Add(t.gameObject);
            }
            return chain;
        }

        static bool IsUnder(GameObject go, GameObject parent)
        {
            for (Transform t = go.transform.parent; t != null; t = t.parent)
            {
                if (t.gameObject == parent)
                {
                    return true;
                }
            }
            return false;
        }

        void Report(string verb, GameObject handler)
        {
            if (handler == null)
            {
                output.WriteLine("no " + verb + " handler");
            }
        }

        #endregion

        #region Show

        void Show(string path)
        {
            StringBuilder text = new StringBuilder();
            if (path.Length == 0)
            {
                foreach (GameObject root in Engine.Roots.ToList())
                {
                    if (root != null && root.activeSelf)
                    {
                        ShowTree(root, 0, text);
                    }
                }
            }
            else
            {
                GameObject go = Scene.Find(path);
                if (go == null)
                {
                    output.WriteLine("no object at " + path);
                    return;
                }
                if (!go.activeInHierarchy)
                {
                    output.WriteLine(path + " is not active");
                    return;
                }
                if (!ShowTree(go, 0, text))
                {
                    text.AppendLine(go.name);
                }
            }
            output.Write(text.ToString());
        }

        /// <summary>
        /// Writes the object if it shows something (a text, an image, a gaze trigger or a button) or
        /// if one of its active children does, then those children, indented. Returns whether it
        /// wrote.
        /// </summary>
        static bool ShowTree(GameObject go, int depth, StringBuilder text)
        {
            StringBuilder below = new StringBuilder();
            Transform transform = go.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (child.activeSelf)
                {
                    ShowTree(child, depth + 1, below);
                }
            }
            string what = Describe(go);
            if (what.Length == 0 && below.Length == 0)
            {
                return false;
            }
            text.Append(' ', depth * 2).Append(go.name).Append(what).Append(Alpha(go)).AppendLine();
            text.Append(below);
            return true;
        }

        static string Describe(GameObject go)
        {
            StringBuilder what = new StringBuilder();
            foreach (Text label in go.GetComponents<Text>())
            {
                if (label.enabled && !string.IsNullOrEmpty(label.text))
                {
                    what.Append("  \"").Append(label.text.Replace("\n", "\\n")).Append('"');
                }
            }
            foreach (Image image in go.GetComponents<Image>())
            {
                if (image.enabled && image.sprite != null)
                {
                    what.Append("  [").Append(image.sprite.name).Append(']');
                }
            }
            foreach (RawImage image in go.GetComponents<RawImage>())
            {
                if (image.enabled && image.texture != null)
                {
                    what.Append("  [").Append(image.texture.name).Append(']');
                }
            }
            // What the gaze can trigger (a TriggerController fills and fires) or press (a Button).
            TriggerController trigger = go.GetComponent<TriggerController>();
            if (trigger != null && trigger.enabled)
            {
                what.Append("  <gaze>");
            }
            Button button = go.GetComponent<Button>();
            if (button != null && button.enabled && button.interactable)
            {
                what.Append("  <button>");
            }
            // An object turned on its parent (the hand view a drag turns, the head) shows its turn.
            if (go.transform.localRotation != Quaternion.identity)
            {
                // Degrees about x, y and z, to a tenth (+ 0f writes -0 as 0).
                Vector3 angles = go.transform.localEulerAngles;
                IEnumerable<string> turn = new[] { angles.x, angles.y, angles.z }
                    .Select(a => ((float)Math.Round(a, 1) + 0f).ToString(CultureInfo.InvariantCulture));
                what.Append("  (turned ").Append(string.Join(" ", turn)).Append(')');
            }
            return what.ToString();
        }

        /// <summary>
        /// A group faded out (alpha below 1) is marked on objects that are written anyway.
        /// </summary>
        static string Alpha(GameObject go)
        {
            StringBuilder what = new StringBuilder();
            foreach (CanvasGroup group in go.GetComponents<CanvasGroup>())
            {
                if (group.alpha < 1f)
                {
                    what.Append("  (alpha ").Append(group.alpha.ToString("0.##", CultureInfo.InvariantCulture)).Append(')');
                }
            }
            return what.ToString();
        }

        #endregion
    }
}
