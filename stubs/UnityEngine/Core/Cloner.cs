// Stand-in for Unity's Instantiate (Unity is not available here): deep copy of an object tree whose copy then wakes up.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays)
        {
            if ((object)original == null || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null) return CloneAsset(original);

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CloneTree(source, null, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    Serial.CopyFields(from, pair.Value, map, 0);
            }
            copy.name = source.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, worldPositionStays);
            foreach (var pair in map)
                if (pair.Value is GameObject go) go.m_IsAsset = false;
            if (copy.transform.parent == null) Engine.AddRoot(copy);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return map[original];
        }

        // Built as an asset (asleep, outside the scene) until the whole copy is ready.
        private static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, true);
            go.tag = source.tag;
            go.SetActiveQuiet(source.activeSelf);
            map[source] = go;

            var from = source.transform;
            Transform to = go.transform;
            if (parent != null)
            {
                to.m_Parent = parent.transform;
                parent.transform.m_Children.Add(to);
            }
            if (from is RectTransform fr)
            {
                var tr = Transform.MakeRect(go);
                tr.m_AnchorMin = fr.m_AnchorMin;
                tr.m_AnchorMax = fr.m_AnchorMax;
                tr.m_Pivot = fr.m_Pivot;
                tr.m_SizeDelta = fr.m_SizeDelta;
                tr.m_AnchoredPosition = fr.m_AnchoredPosition;
                to = tr;
            }
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            map[from] = to;

            foreach (var c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                var nc = (Component)Serial.New(c.GetType());
                go.AttachNew(nc);
                if (c is Behaviour b) ((Behaviour)nc).SetEnabledQuiet(b.enabled);
                map[c] = nc;
            }
            foreach (var child in from.m_Children)
                CloneTree(child.gameObject, go, map);
            return go;
        }

        // Any other object (a material, a sprite, ...): a member-wise copy.
        private static Object CloneAsset(Object original)
        {
            // This is a shallow copy in this stub, so reference fields such as arrays and lists
            // stay shared with the original, whereas Unity's Instantiate copies the serialized
            // data.
            var clone = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
            clone.name = original.name + "(Clone)";
            clone.m_IsPersistent = false;
            return clone;
        }
    }
}
