/*
 * Caches one Material per shader name, creating it on the first request. Later Get calls with the
 * same name return the same instance. Dispose destroys every cached material and empties the
 * cache.
 */
using System;
using UnityEngine;

namespace UnityEngine.PostProcessing
{
    using System.Collections.Generic;

    public sealed class MaterialFactory : IDisposable
    {
        private Dictionary<string, Material> m_Materials;

        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }

        public Material Get(string shaderName)
        {
            Material material;
            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);
                // An unknown name throws before anything is cached, so a later call with that name
                // tries the lookup again.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the text after the last '/'; e.g. "Hidden/Post FX/Bloom"
                // gives "PostFX - Bloom", and a name with no slash is kept whole. DontSave keeps
                // the material out of saved scenes.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }

        public void Dispose()
        {
            foreach (var mat in m_Materials.Values)
                GraphicsUtils.Destroy(mat);

            // After clearing, the next Get for a name builds a fresh material.
            m_Materials.Clear();
        }
    }
}
