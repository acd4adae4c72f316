// Stand-in for BepInEx, the mod loader: the plug-in attribute, the plug-in base class and its log source.
using System;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        /// <summary>
        /// GUID and Version are dropped here; BepInEx keeps both as properties of the attribute.
        /// </summary>
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.Name = Name;
        }

        public string Name { get; }
    }

    public class BaseUnityPlugin : MonoBehaviour
    {
        protected BaseUnityPlugin()
        {
            Logger = new Logging.ManualLogSource(((BepInPlugin)Attribute.GetCustomAttribute(GetType(), typeof(BepInPlugin))).Name);
        }

        protected Logging.ManualLogSource Logger { get; }
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public string SourceName { get; }
    }
}
