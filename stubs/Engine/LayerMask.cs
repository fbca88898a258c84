// Stand-in for UnityEngine's LayerMask (no Unity here): a bit mask; layer names come from ProjectSettings/TagManager.asset.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value;
        static string[] names;

        /// <summary>
        /// Only int converts to LayerMask in this stub; Unity also converts a LayerMask back to int
        /// implicitly.
        /// </summary>
        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { value = intVal };
        }

        static string[] Names
        {
            get
            {
                if (names == null)
                {
                    List<string> list = new List<string>();
                    bool inLayers = false;
                    foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset")))
                    {
                        if (inLayers && !line.StartsWith("  -"))
                        {
                            break;
                        }
                        if (inLayers)
                        {
                            list.Add(line.Substring(3).Trim());
                        }
                        inLayers |= line.Trim() == "layers:";
                    }
                    names = list.ToArray();
                }
                return names;
            }
        }

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(Names, layerName);
        }
    }
}
