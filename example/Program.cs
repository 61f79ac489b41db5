// The Unity player's part: the first scene holds a GameObject with the start on it.
new UnityEngine.GameObject("GameStart").AddComponent<GalmeVia.Scripts.Start.GameStart>();
