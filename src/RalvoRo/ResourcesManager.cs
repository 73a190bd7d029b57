/*
 * A lazily created singleton that, on first access, reads six XML configs from StreamingAssets
 * into id-to-string dictionaries and then answers lookups by id. Audio ids resolve to a Resources
 * path whose AudioClip is loaded once, cached and handed to SoundManager. Particle ids resolve to
 * a prefab that is instantiated on each call. Broken-reason ids map to multi-language text ids
 * filled with an object name, color ids to hex strings parsed into Color, and image and text ids
 * are returned raw. Configs are loaded only in the constructor.
 */
using RalvoRo.LabEvent;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace RalvoRo
{
    /// <summary>
    /// 共用的资源管理器（已经Unity加载的资源管理器，比如Resources.Load,Bundle.Load）
    /// 
    /// 音频、粒子系统的管理。
    /// </summary>
    public class ResourcesManager
    {
        /// <summary>
        /// Paths are relative to Application.streamingAssetsPath and are combined with it in the
        /// constructor.
        /// </summary>
        private static readonly string particleSystemConfigPath = "Configs/Common/ParticleSystemConfig.xml";
        private static readonly string audioConfigPath = "Configs/Common/AudioConfig.xml";
        private static readonly string brokenReasonConfigPath = "Configs/Common/BrokenReasonConfig.xml";
        //unity 界面的颜色
        private static readonly string colorConfigPath = "Configs/UI/ColorConfig.xml";
        //unity界面的图片
        private static readonly string imgConfigPath = "Configs/UI/ImgConfig.xml";
        private static readonly string textConfigPath = "Configs/UI/TextConfig.xml";

        /// <summary>
        /// volatile together with the lock gives double-checked creation; the first read of
        /// Instance runs the constructor and therefore all six config file reads synchronously on
        /// the calling thread.
        /// </summary>
        private static volatile ResourcesManager instance;
        private static readonly object instanceLock = new object();

        /// <summary>
        /// Each dictionary maps a config id to that element's text: a Resources path for particles
        /// and audio, a multi-language text id for broken reasons, a hex string for colors, and
        /// plain strings for images and UI text.
        /// </summary>
        private Dictionary<string, string> particleSystemConfigDictionary;
        private Dictionary<string, string> audioConfigDictionary;

        private Dictionary<string, string> brokenReasonDictionary;

        private Dictionary<string, string> colorDictionary;
        private Dictionary<string, string> imgDictionary;
        private Dictionary<string, string> textDictionary;

        /// <summary>
        /// Filled only after a clip loads successfully, so Resources.Load runs once per audio id;
        /// entries are never removed.
        /// </summary>
        private Dictionary<string, AudioClip> audioClipCacheDictionary;

        public static ResourcesManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (instanceLock)
                    {
                        if (instance == null)
                        {
                            instance = new ResourcesManager();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// The dictionaries must exist before LoadConfig, because GetConfigs fills them in place
        /// and skips a null one.
        /// </summary>
        private ResourcesManager()
        {
            particleSystemConfigDictionary = new Dictionary<string, string>();
            audioConfigDictionary = new Dictionary<string, string>();
            brokenReasonDictionary = new Dictionary<string, string>();

            colorDictionary = new Dictionary<string, string>();
            imgDictionary = new Dictionary<string, string>();
            textDictionary = new Dictionary<string, string>();

            audioClipCacheDictionary = new Dictionary<string, AudioClip>();

            LoadConfig(Path.Combine(Application.streamingAssetsPath, particleSystemConfigPath),
                Path.Combine(Application.streamingAssetsPath, audioConfigPath),
                Path.Combine(Application.streamingAssetsPath, brokenReasonConfigPath),
                Path.Combine(Application.streamingAssetsPath, colorConfigPath),
                Path.Combine(Application.streamingAssetsPath, imgConfigPath),
                Path.Combine(Application.streamingAssetsPath, textConfigPath));
        }

        /// <summary>
        /// Each config is handled independently: a missing file logs an error and leaves only that
        /// dictionary empty, so its lookups then fail softly (PlayAudio logs and returns null,
        /// ColorValue returns white, ImgPath and UIText return null).
        /// </summary>
        private void LoadConfig(string particleConfig, string audioConfig, string brokenReasonConfig, string colorConfig, string imgConfig, string textConfig)
        {
            if (!string.IsNullOrEmpty(particleConfig) && File.Exists(particleConfig))
            {
                GetConfigs(particleConfig, ref particleSystemConfigDictionary);
            }
            else
            {
                U3DUtil.LogAppError("ResourcesManager LoadConfig particleConfig is null or file not exits. ");
            }

            if (!string.IsNullOrEmpty(audioConfig) && File.Exists(audioConfig))
            {
                GetConfigs(audioConfig, ref audioConfigDictionary);
            }
            else
            {
                U3DUtil.LogAppError("ResourcesManager LoadConfig audioConfig is null or file not exits. ");
            }

            if (!string.IsNullOrEmpty(brokenReasonConfig) && File.Exists(brokenReasonConfig))
            {
                GetConfigs(brokenReasonConfig, ref brokenReasonDictionary);
            }
            else
            {
                U3DUtil.LogAppError("ResourcesManager LoadConfig brokenReasonConfig is null or file not exits. ");
            }

            if (!string.IsNullOrEmpty(colorConfig) && File.Exists(colorConfig))
            {
                GetConfigs(colorConfig, ref colorDictionary);
            }
            else
            {
                U3DUtil.LogAppError("ResourcesManager LoadConfig colorConfig is null or file not exits. ");
            }

            if (!string.IsNullOrEmpty(imgConfig) && File.Exists(imgConfig))
            {
                GetConfigs(imgConfig, ref imgDictionary);
            }
            else
            {
                U3DUtil.LogAppError("ResourcesManager LoadConfig imgConfig is null or file not exits. ");
            }

            if (!string.IsNullOrEmpty(textConfig) && File.Exists(textConfig))
            {
                GetConfigs(textConfig, ref textDictionary);
            }
            else
            {
                U3DUtil.LogAppError("ResourcesManager LoadConfig textConfig is null or file not exits. ");
            }
        }

        /// <summary>
        /// XmlReader.Create is outside the try, so a file that cannot be opened throws to the
        /// caller; malformed content surfaces from Deserialize as InvalidOperationException, which
        /// is logged and leaves the dictionary as it was.
        /// </summary>
        private void GetConfigs(string configPath, ref Dictionary<string, string> dict)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(LabResources));
            LabResources labResources;
            using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(configPath))
            {
                try
                {
                    labResources = serializer.Deserialize(reader) as LabResources;
                }
                catch (InvalidOperationException e)
                {
                    U3DUtil.LogAppError(string.Format("ResourcesManager GetConfigs {0} is not a valid config. {1}", configPath, e.Message));
                    return;
                }
            }

            // The dictionary is cleared and refilled; on a duplicate id the first path wins and
            // each later one is logged, e.g. two Resource elements with id "click" keep the first
            // element's path.
            if (dict != null)
            {
                dict.Clear();
                foreach (var e in labResources.Resources)
                {
                    if (dict.ContainsKey(e.Id))
                    {
                        U3DUtil.LogAppError(string.Format("加载配置 {0} , Id = {1} 重复，请检查资源！", configPath, e.Id));
                    }
                    else
                    {
                        dict.Add(e.Id, e.SourcePath);
                    }
                }
            }
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        /// <param name="audioId"></param>
        /// <returns></returns>
        public AudioSource PlayAudio(string audioId)
        {
            return PlayAudio(audioId, 1f);
        }

        /// <summary>
        /// 播放音效
        /// </summary>
        /// <param name="audioId"></param>
        /// <param name="overlayVolume">叠加音效,音量比例</param>
        /// <returns></returns>
        public AudioSource PlayAudio(string audioId, float overlayVolume)
        {
            return PlayAudio(audioId, false, overlayVolume);
        }

        /// <summary>
        /// Checks run in order: the sound setting turned off returns null before any lookup; an
        /// empty id returns null; a cache hit skips the config lookup. A missing path or a failed
        /// load returns null without caching, so the lookup is retried on every later call.
        /// </summary>
        public AudioSource PlayAudio(string audioId, bool isLoop, float overlayVolume)
        {
            if (!Singleton<LabModelInstance>.Instance.settingModelInstance.QiDongYinXiao)
            {
                return null;
            }
            if (string.IsNullOrEmpty(audioId))
            {
                return null;
            }

            AudioClip clip = null;
            audioClipCacheDictionary.TryGetValue(audioId, out clip);
            if (clip == null)
            {
                string path = string.Empty;
                audioConfigDictionary.TryGetValue(audioId, out path);

                if (string.IsNullOrEmpty(path))
                {
                    U3DUtil.LogAppError(string.Format("找不到 id = {0} 的音效！", audioId));
                    return null;
                }

                clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
                if (clip == null)
                {
                    U3DUtil.LogAppError(string.Format("找不到 id = {0} 的音效！", audioId));
                    return null;
                }
                audioClipCacheDictionary.Add(audioId, clip);
            }
            // The returned AudioSource is whatever SoundManager.PlaySFX gives back; isLoop and
            // overlayVolume are passed through unchanged.
            return SoundManager.PlaySFX(clip, isLoop, overlayVolume);
        }

        /// <param name="particleSystemId">ParticleSystemConfig Id</param>
        /// <returns></returns>
        public ParticleSystem LoadParticleSystem(string particleSystemId)
        {
            // Empty id returns null without logging; an unknown id, or a prefab without a
            // ParticleSystem on its root object, logs and returns null.
            if (string.IsNullOrEmpty(particleSystemId))
            {
                return null;
            }

            string path = string.Empty;
            particleSystemConfigDictionary.TryGetValue(particleSystemId, out path);
            if (string.IsNullOrEmpty(path))
            {
                U3DUtil.LogAppError(string.Format("找不到 Id = {0} 的粒子系统！", particleSystemId));
                return null;
            }

            GameObject obj = Resources.Load(path, typeof(GameObject)) as GameObject;
            if (obj == null || obj.GetComponent<ParticleSystem>() == null)
            {
                U3DUtil.LogAppError(string.Format("找不到 Id = {0} 的粒子系统！", particleSystemId));
                return null;
            }

            // Each call makes a new unparented copy, and the caller owns it; the prefab load
            // itself is not cached here.
            return UnityEngine.Object.Instantiate(obj).GetComponent<ParticleSystem>();
        }

        /// <param name="particleSystemId">ParticleSystemConfig Id</param>
        /// <param name="parent"></param>
        /// <returns></returns>
        public ParticleSystem LoadParticleSystem(string particleSystemId, ref Transform parent)
        {
            // When parent is given, the new system is attached and moved to the parent's local
            // origin; with a null parent it stays where Instantiate placed it.
            ParticleSystem ps = LoadParticleSystem(particleSystemId);
            if (ps == null)
            {
                U3DUtil.LogAppError(string.Format("找不到 Id = {0} 的粒子系统！", particleSystemId));
                return null;
            }

            if (parent != null)
            {
                ps.transform.SetParent(parent);
                ps.transform.localPosition = Vector3.zero;
            }

            return ps;
        }

        /// <summary>
        /// 获取损坏原因
        /// 读取的配置里的全部是损坏原因模板,要么找配置模板,要么填写模板
        /// </summary>
        /// <param name="brokenKey">损坏原因的key</param>
        /// <param name="objName"></param>
        /// <returns></returns>
        public string BrokenReason(string brokenKey, string objName)
        {
            // An empty key warns and returns an empty string. A known key's config value is used
            // as a multi-language id, and every "[ObjName]" in the resolved text is replaced with
            // objName. An unknown key returns the fixed fallback text id's string.
            if (string.IsNullOrEmpty(brokenKey))
            {
                U3DUtil.LogAppWarn("[ResourceManager] broken key is empty!");
                return string.Empty;
            }

            //key为：D,Q在配置里找
            if (brokenReasonDictionary.ContainsKey(brokenKey))
            {
                string templateId = brokenReasonDictionary[brokenKey];
                //常规部分的显示由模板填充
                return MultiLanguage.MultiLanguageManager.Instance.GetStringByID(templateId).Replace("[ObjName]", objName);
            }

            return MultiLanguage.MultiLanguageManager.Instance.GetStringByID("Multi_BrokenYuanYinBuZhengQue");
        }

        /// <summary>
        /// 界面的颜色
        /// </summary>
        /// <param name="colorId">ColorConfig Id</param>
        /// <returns></returns>
        public Color ColorValue(string colorId)
        {
            // Empty id returns default Color, all components 0 (transparent black); an unknown id
            // or empty config value returns opaque white; anything else is parsed as hex.
            if (string.IsNullOrEmpty(colorId))
            {
                return new Color();
            }

            string colorStr = null;
            colorDictionary.TryGetValue(colorId, out colorStr);

            if (string.IsNullOrEmpty(colorStr))
            {
                return new Color(1, 1, 1, 1);
            }

            return HexToColor(colorStr);
        }

        private Color HexToColor(string hex)
        {
            // Reads the first 8 characters as RRGGBBAA pairs: "FF800080" gives
            // Color32(255,128,0,128), about (1, 0.5, 0, 0.5) as Color. A leading '#' fails
            // parsing, fewer than 8 characters throw ArgumentOutOfRangeException, and extra
            // characters are ignored.
            byte br = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            byte bg = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            byte bb = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
            byte ba = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
            return new Color32(br, bg, bb, ba);
        }

        /// <summary>
        /// 得到某个图片按钮的图片
        /// </summary>
        /// <param name="imgId"></param>
        /// <returns></returns>
        public string ImgPath(string imgId)
        {
            // Empty id returns an empty string, but an unknown id returns null, so callers must
            // handle both.
            if (string.IsNullOrEmpty(imgId))
            {
                return string.Empty;
            }

            string imgPath = null;
            imgDictionary.TryGetValue(imgId, out imgPath);

            return imgPath;
        }

        /// <summary>
        /// 得到某个字段的内容
        /// </summary>
        /// <param name="textId"></param>
        /// <returns></returns>
        public string UIText(string textId)
        {
            // Same contract as ImgPath: empty id gives an empty string, an unknown id gives null.
            if (string.IsNullOrEmpty(textId))
            {
                return string.Empty;
            }

            string value = null;

            textDictionary.TryGetValue(textId, out value);
            return value;
        }

        /// <summary>
        /// Expected XML shape: a ResourcesConfig root holding a Resources element, whose Resource
        /// children carry an id attribute and the value as element text.
        /// </summary>
        [XmlRoot("ResourcesConfig")]
        public class LabResources
        {
            [XmlArray("Resources")]
            [XmlArrayItem("Resource")]
            public LabResource[] Resources { get; set; }
        }

        [XmlRoot("Resource")]
        public class LabResource
        {
            //unity相对于Resources src路径
            [XmlAttribute("id")]
            public string Id { get; set; }

            /// <summary>
            /// The element's inner text becomes the dictionary value; for audio and particles it is
            /// passed to Resources.Load.
            /// </summary>
            [XmlText]
            public string SourcePath { get; set; }
        }
    }
}
