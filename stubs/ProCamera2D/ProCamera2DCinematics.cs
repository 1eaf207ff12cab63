// Stand-in for the ProCamera2D camera plug-in's cinematics extension, on the camera object.
// Play moves the object's x, y to each target in turn over its ease-in time along the ease curve, then
// holds it on the target. Zoom belongs to the renderer, which does not run here, so it is left out.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2DCinematics : MonoBehaviour
    {
        readonly List<(Transform target, float easeIn, float hold, EaseType ease)> targets = new List<(Transform, float, float, EaseType)>();

        public void AddCinematicTarget(Transform targetTransform, float easeInDuration, float holdDuration, float zoom, EaseType easeType)
        {
            targets.Add((targetTransform, easeInDuration, holdDuration, easeType));
        }

        public void Play()
        {
            StartCoroutine(playTargets());
        }

        IEnumerator playTargets()
        {
            foreach (var (target, easeIn, hold, ease) in targets)
            {
                Vector2 from = transform.position;
                for (float elapsed = 0f; elapsed < easeIn; elapsed += Time.deltaTime)
                {
                    moveTo(from + ((Vector2)target.position - from) * curve(ease, elapsed / easeIn));
                    yield return null;
                }
                for (float elapsed = 0f; elapsed <= hold; elapsed += Time.deltaTime)
                {
                    moveTo(target.position);
                    yield return null;
                }
            }
        }

        void moveTo(Vector2 point)
        {
            transform.position = new Vector3(point.x, point.y, transform.position.z);
        }

        static float curve(EaseType ease, float t)
        {
            switch (ease)
            {
                case EaseType.EaseIn: return t * t;
                case EaseType.EaseOut: return t * (2f - t);
                case EaseType.EaseInOut: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                default: return t;
            }
        }
    }
}
