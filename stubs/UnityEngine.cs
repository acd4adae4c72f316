// Stand-in for the Unity engine: the members the plug-in calls, in a flat scene that turns about z only.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0f, 0f, 1f);

        public static Vector3 operator -(Vector3 v) => new Vector3(-v.x, -v.y, -v.z);
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds here; Unity gives each frame's measured time.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public class Transform
    {
        Vector3 euler;

        public Vector3 position;

        /// <summary>
        /// Same as world position here; Unity's is relative to the parent.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }

        public Vector3 eulerAngles { get => euler; set => euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }

        /// <summary>
        /// World angles here; Unity's are relative to the parent.
        /// </summary>
        public Vector3 localEulerAngles => euler;

        public Vector3 forward
        {
            get
            {
                double x = euler.x * Math.PI / 180, y = euler.y * Math.PI / 180;
                return new Vector3((float)(Math.Cos(x) * Math.Sin(y)), (float)-Math.Sin(x), (float)(Math.Cos(x) * Math.Cos(y)));
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Only the sign of axis.z is used; Unity rotates about the full given axis.
            angle *= Math.Sign(axis.z);
            double a = angle * Math.PI / 180, dx = position.x - point.x, dy = position.y - point.y;
            position.x = point.x + (float)(dx * Math.Cos(a) - dy * Math.Sin(a));
            position.y = point.y + (float)(dx * Math.Sin(a) + dy * Math.Cos(a));
            euler.z = Wrap(euler.z + angle);
        }

        static float Wrap(float angle) => (angle % 360f + 360f) % 360f;
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();

        public Transform transform = new Transform();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Call(component, "Awake");
            return component;
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
                Call(component, methodName);
        }

        static void Call(Component component, string methodName)
        {
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
        }
    }
}
