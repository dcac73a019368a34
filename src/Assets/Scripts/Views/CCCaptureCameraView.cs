/*
 * Renders the frames in Comm.VirtualCCHelper.ReleationMap to PNG images, uploads them through
 * Comm.OssApi and hands the resulting remote paths to an external handler through a URL.
 * DoubleRender or SignalRender sets renderMode, creates a fresh local folder and starts a capture
 * coroutine. The double path renders once per texture under Textures/Profile with that texture on
 * barMaterial, while the single path renders once with no bar texture. Before rendering, SetCamera
 * frames the bounding box of all frames and stores its size in widthM and heightM. Each PNG is
 * written, uploaded, deleted and its remote path collected in ossPath, after which the folder is
 * removed. SendSolraTro then packs ossPath and the size into JSON and opens it, so it depends on a
 * finished capture.
 */
using Aliyun.OSS;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Views
{
    /// <summary>
    /// Init has to run before either render entry point, because it fetches the OSS client and
    /// camera and puts the original texture back on barMaterial.
    /// </summary>
    public class CCCaptureCameraView : strange.extensions.mediation.impl.View
    {
        /// <summary>
        /// Camera that is rendered by hand into a RenderTexture; it is never rendered to the screen
        /// by this code.
        /// </summary>
        private Camera renderCamera;
        /// <summary>
        /// Material whose main texture is swapped per capture and restored to barOriTexture when
        /// the capture ends.
        /// </summary>
        public Material barMaterial;
        public Texture2D barOriTexture;
        /// <summary>
        /// Static, so the folder name made by CreateFolder is shared by every instance and also
        /// serves as the remote key prefix.
        /// </summary>
        public static string folderName = "Demo";
        /// <summary>
        /// Local scratch directory ending in a slash; file names are appended to it directly.
        /// </summary>
        public static string FolderPath;
        public int targetProcess = 0;
        public float speed;
        public Image process;
        public Text indicator;
        public Text label;
        /// <summary>
        /// Remote paths of successful uploads in capture order; it is cleared at the start of each
        /// capture and read by OpenURL.
        /// </summary>
        private List<string> ossPath = new List<string>();
        /// <summary>
        /// Progress as a percentage from 0 to 100, shown by SetUI.
        /// </summary>
        private float currentAmout = 0;
        public Text MessageCenter;
        private Comm.OssApi ossApi;
        public GameObject Progress;
        public GameObject SendBtnObject;
        public Button CloseBtn;
        /// <summary>
        /// Size of the framed bounding box, set by SetCamera and sent in the JSON by OpenURL.
        /// </summary>
        float widthM;
        float heightM;
        /// <summary>
        /// Picks both the render-texture scale and a time value; Middle gives a 2x scale.
        /// </summary>
        private GaldeVexRenderLevel renderLevel = GaldeVexRenderLevel.Middle;
        /// <summary>
        /// Set by DoubleRender or SignalRender; it selects the FOV margin in SetCamera and the JSON
        /// shape in OpenURL.
        /// </summary>
        private RenderMode renderMode;
        internal void Init()
        {
            // Caches the shared OSS client; UpLoadFile only logs an error if this is still null.
            ossApi = Comm.OssApi.GetInstance();
            renderCamera = GetComponent<Camera>();
            barMaterial.mainTexture = barOriTexture;
            Progress.SetActive(false);
        }
        /// <summary>
        /// Fits the camera to the union of all frame rectangles in ReleationMap, placing it 10
        /// units in front of the box centre and choosing a vertical FOV that shows the whole box.
        /// </summary>
        private void SetCamera()
        {
            if (renderCamera != null)
            {
                renderCamera = GetComponent<Camera>();
            }
            // The bounds start at zero rather than at the first frame, so the box always contains
            // the origin. For example, one frame spanning x 1 to 3 gives MinX 0 and MaxX 3.
            float MinX = 0;
            float MaxX = 0;
            float MinY = 0;
            float MaxY = 0;
            foreach (var item in Comm.VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "Frame")
                {
                    if (item.Value.P1M.x < MinX)
                    {
                        MinX = item.Value.P1M.x;
                    }
                    if (item.Value.P1M.y < MinY)
                    {
                        MinY = item.Value.P1M.y;
                    }
                    if (item.Value.P1M.x + item.Value.WidthM > MaxX)
                    {
                        MaxX = item.Value.P1M.x + item.Value.WidthM;
                    }
                    if (item.Value.P1M.y + item.Value.HeightM > MaxY)
                    {
                        MaxY = item.Value.P1M.y + item.Value.HeightM;
                    }
                }
                // Each frame type adds its own extra height above P1M: BEW uses MaxHeight, TR a
                // triangle height and SA/CA an arc height.
                if (item.Value.TypeName == "FrameBEW")
                {
                    Comm.FrameBEW frame = item.Value as Comm.FrameBEW;
                    if (frame.P1M.x < MinX)
                    {
                        MinX = frame.P1M.x;
                    }
                    if (frame.P1M.y < MinY)
                    {
                        MinY = frame.P1M.y;
                    }
                    if (frame.P1M.x + frame.BEWWidthM > MaxX)
                    {
                        MaxX = frame.P1M.x + frame.BEWWidthM;
                    }
                    if (frame.P1M.y + frame.MaxHeight > MaxY)
                    {
                        MaxY = frame.P1M.y + frame.MaxHeight;
                    }
                }
                if (item.Value.TypeName == "FrameTR")
                {
                    Comm.FrameTR frame = item.Value as Comm.FrameTR;
                    if (frame.P1M.x < MinX)
                    {
                        MinX = frame.P1M.x;
                    }
                    if (frame.P1M.y < MinY)
                    {
                        MinY = frame.P1M.y;
                    }
                    if (frame.P1M.x + frame.WidthM > MaxX)
                    {
                        MaxX = frame.P1M.x + frame.WidthM;
                    }
                    if (frame.P1M.y + frame.HeightM + frame.TriagnelHeightM > MaxY)
                    {
                        MaxY = frame.P1M.y + frame.HeightM + frame.TriagnelHeightM;
                    }
                }
                if (item.Value.TypeName == "FrameSA")
                {
                    Comm.FrameSA frame = item.Value as Comm.FrameSA;
                    if (frame.P1M.x < MinX)
                    {
                        MinX = frame.P1M.x;
                    }
                    if (frame.P1M.y < MinY)
                    {
                        MinY = frame.P1M.y;
                    }
                    if (frame.P1M.x + frame.WidthM > MaxX)
                    {
                        MaxX = frame.P1M.x + frame.WidthM;
                    }
                    if (frame.P1M.y + frame.HeightM + frame.ArcHeightM > MaxY)
                    {
                        MaxY = frame.P1M.y + frame.HeightM + frame.ArcHeightM;
                    }
                }
                if (item.Value.TypeName == "FrameCA")
                {
                    Comm.FrameCA frame = item.Value as Comm.FrameCA;
                    if (frame.P1M.x < MinX)
                    {
                        MinX = frame.P1M.x;
                    }
                    if (frame.P1M.y < MinY)
                    {
                        MinY = frame.P1M.y;
                    }
                    if (frame.P1M.x + frame.WidthM > MaxX)
                    {
                        MaxX = frame.P1M.x + frame.WidthM;
                    }
                    if (frame.P1M.y + frame.HeightM + frame.ArcHeightM > MaxY)
                    {
                        MaxY = frame.P1M.y + frame.HeightM + frame.ArcHeightM;
                    }
                }
            }
            this.widthM = MaxX - MinX;
            this.heightM = MaxY - MinY;
            // The box centre is (Min + Max) / 2 on each axis.
            Vector2 point = new Vector2(MinX + (MaxX - MinX) * 0.5f, MinY + (MaxY - MinY) * 0.5f);
            // A z of -10 matches the 10f distance used in the FOV formula below; the two have to
            // change together.
            this.transform.localPosition = new Vector3(point.x, point.y, -10);
            if (renderMode == RenderMode.DoubleRender)
            {
                // The half-height needed is the larger of the box height and the width divided by
                // aspect, halved. The half-angle is atan(that / 10), doubled and converted to
                // degrees. For example, with width 4, height 2 and aspect 2, max is 2, atan(0.1)
                // is about 5.71 degrees, and the FOV is about 11.4 degrees.
                renderCamera.fieldOfView = Comm.VirtualCCHelper.ConvertRadiansToDegrees((float)Math.Atan(Math.Max(MaxY - MinY, (MaxX - MinX) / renderCamera.aspect) * 0.5f / 10f)) * 2;
            }
            else if (renderMode == RenderMode.SignalRernder)
            {
                // Same formula with 0.8 added to both width and height, which leaves a margin
                // around the single image.
                renderCamera.fieldOfView = Comm.VirtualCCHelper.ConvertRadiansToDegrees((float)Math.Atan(Math.Max((MaxY - MinY) + 0.8f, ((MaxX - MinX) + 0.8f) / renderCamera.aspect) * 0.5f / 10f)) * 2;
            }

        }
        /// <summary>
        /// Hides labels and bar info objects, frames the camera, loads every asset under
        /// Textures/Profile and starts the per-texture capture at the scaled screen size.
        /// </summary>
        private void SaveCapture(string _path, string _folderName)
        {
            currentAmout = 0;
            SetDraw();
            SetCamera();
            UnityEngine.Object[] TextObjectArray = Resources.LoadAll("Textures/Profile/");
            float scale = GetRenderLevelScale();
            // The rectangle is the screen size times the render-level scale, so 1920x1080 at
            // Middle becomes 3840x2160.
            StartCoroutine(CaptureTexture(TextObjectArray, renderCamera, new Rect(0, 0, Screen.width * scale, Screen.height * scale), _path, _folderName));
        }
        /// <summary>
        /// The single-image variant skips SetDraw, so labels and bar info stay visible in the
        /// render.
        /// </summary>
        private void SavePhotp(string _path, string _folderName)
        {
            currentAmout = 0;
            SetCamera();
            float scale = GetRenderLevelScale();
            StartCoroutine(CaptureTexture(renderCamera, new Rect(0, 0, Screen.width * scale, Screen.height * scale), _path, _folderName));
        }

        /// <summary>
        /// Recursively sets MeshRenderer and LineRenderer enabled on an object and all its
        /// descendants. GetComponentInChildren also searches below, so a child's LineRenderer can
        /// be switched from a parent's visit.
        /// </summary>
        private void UpdateGameObject(GameObject _obj, bool _value)
        {
            if (_obj != null)
            {
                MeshRenderer mr = _obj.GetComponent<MeshRenderer>();
                if (mr != null)
                {
                    mr.enabled = _value;
                }
                LineRenderer lr = _obj.GetComponentInChildren<LineRenderer>();
                if (lr != null)
                {
                    lr.enabled = _value;
                }
                foreach (Transform child in _obj.transform)
                {
                    UpdateGameObject(child.gameObject, _value);
                }
            }
        }

        /// <summary>
        /// Hides, for every frame type, the text meshes under the frame and all bar info and
        /// dimension label objects, so that the textured captures show only geometry. BEW frames
        /// have four labels to hide, SA also has arc bars, and the rest have two labels.
        /// </summary>
        private void SetDraw()
        {
            foreach (var item in Comm.VirtualCCHelper.ReleationMap)
            {
                if (item.Value.TypeName == "Frame")
                {
                    Comm.Frame frame = item.Value as Comm.Frame;
                    if (frame != null)
                    {
                        UpdateAllText(frame.AttachObject.gameObject, false);
                        frame.HBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.VBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.hDownInfoLabel.AttachObject.SetActive(false);
                        frame.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }
                else if (item.Value.TypeName == "FrameBEW")
                {
                    Comm.FrameBEW frame = item.Value as Comm.FrameBEW;
                    if (frame != null)
                    {
                        UpdateAllText(frame.AttachObject.gameObject, false);
                        frame.HBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.VBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.hUpInfoLabel.AttachObject.SetActive(false);
                        frame.hDownInfoLabel.AttachObject.SetActive(false);
                        frame.vRightInfoLabel.AttachObject.SetActive(false);
                        frame.vLeftInfoLabel.AttachObject.SetActive(false);
                    }
                }
                else if (item.Value.TypeName == "FrameTR")
                {
                    Comm.FrameTR frame = item.Value as Comm.FrameTR;
                    if (frame != null)
                    {
                        UpdateAllText(frame.AttachObject.gameObject, false);
                        frame.HBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.VBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.hDownInfoLabel.AttachObject.SetActive(false);
                        frame.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }else if (item.Value.TypeName == "FrameSA")
                {
                    Comm.FrameSA frame = item.Value as Comm.FrameSA;
                    if (frame != null)
                    {
                        UpdateAllText(frame.AttachObject.gameObject, false);
                        frame.HBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.VBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.ArcVBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.hDownInfoLabel.AttachObject.SetActive(false);
                        frame.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }
                else if (item.Value.TypeName == "FrameCA")
                {
                    Comm.FrameCA frame = item.Value as Comm.FrameCA;
                    if (frame != null)
                    {
                        UpdateAllText(frame.AttachObject.gameObject, false);
                        frame.HBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.VBarInfoList.ForEach(x =>
                        {
                            x.AttachObject.SetActive(false);
                        });
                        frame.hDownInfoLabel.AttachObject.SetActive(false);
                        frame.vRightInfoLabel.AttachObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Recursively switches LineRenderers; GetComponentInChildren also looks below, so one
        /// renderer may be set more than once.
        /// </summary>
        private void UpdateAllLine(GameObject _obj, bool _value)
        {
            LineRenderer lr = _obj.GetComponentInChildren<LineRenderer>();
            if (lr != null)
            {
                lr.enabled = _value;
            }
            foreach (Transform child in _obj.transform)
            {
                UpdateAllLine(child.gameObject, _value);
            }
        }

        /// <summary>
        /// Switches an object's own MeshRenderer whenever a TextMesh sits on it or any descendant,
        /// then recurses into each child. This turns off the renderer of each text object and also
        /// of any parent that holds one.
        /// </summary>
        private void UpdateAllText(GameObject _obj, bool _value)
        {
            TextMesh textMesh = _obj.GetComponentInChildren<TextMesh>();
            if (textMesh != null)
            {
                MeshRenderer mr = _obj.GetComponent<MeshRenderer>();
                if (mr != null)
                {
                    mr.enabled = _value;
                }
            }
            foreach (Transform child in _obj.transform)
            {
                UpdateAllText(child.gameObject, _value);
            }
        }

        /// <summary>
        /// Maps renderLevel to a resolution multiplier: XLow 0.5, Low 1, Middle 2, Hight 4, XHight
        /// 8, and 1 otherwise.
        /// </summary>
        private float GetRenderLevelScale()
        {
            float scale = 1;
            if (renderLevel == GaldeVexRenderLevel.XLow)
            {
                scale = 0.5f;
            }
            else if (renderLevel == GaldeVexRenderLevel.Low)
            {
                scale = 1;
            }
            else if (renderLevel == GaldeVexRenderLevel.Middle)
            {
                scale = 2f;
            }
            else if (renderLevel == GaldeVexRenderLevel.Hight)
            {
                scale = 4f;
            }
            else if (renderLevel == GaldeVexRenderLevel.XHight)
            {
                scale = 8;
            }
            else
            {
                scale = 1;
            }
            return scale;
        }
        /// <summary>
        /// Maps renderLevel to a time in seconds: XLow 0.1, Low 0.2, Middle 0.5, Hight 2, XHight 5,
        /// and 0.5 otherwise.
        /// </summary>
        private float GetRenderLevelTime()
        {
            float time = 0.5f;
            if (renderLevel == GaldeVexRenderLevel.XLow)
            {
                time = 0.1f;
            }
            else if (renderLevel == GaldeVexRenderLevel.Low)
            {
                time = 0.2f;
            }
            else if (renderLevel == GaldeVexRenderLevel.Middle)
            {
                time = 0.5f;
            }
            else if (renderLevel == GaldeVexRenderLevel.Hight)
            {
                time = 2;
            }
            else if (renderLevel == GaldeVexRenderLevel.XHight)
            {
                time = 5;
            }
            else
            {
                time = 0.5f;
            }
            return time;
        }
        /// <summary>
        /// For each profile texture, puts it on barMaterial, renders the camera off-screen, saves a
        /// PNG, uploads it and reports progress. The first half of each step's share is counted
        /// after the write and the full share after the upload. At the end it restores the
        /// material, deletes the folder and shows the send button only when every texture got a
        /// remote path.
        /// </summary>
        private IEnumerator CaptureTexture(UnityEngine.Object[] TextObjectArray, Camera mCamera, Rect mRect, string _path, string _folderName)
        {
            Debug.Log("mRect width:" + mRect.width + "  height:"+ mRect.height);
            ossPath.Clear();
            for (int i = 0; i < TextObjectArray.Length; i++)
            {
                MessageCenter.text += "[" + (i + 1) + "/" + TextObjectArray.Length + "]" + "    文件：" + (i + 1) + "     上传中...";
                // The local file is named index-name.png, whereas the remote key below has no
                // hyphen.
                string largefullPath = _path + i.ToString() + "-" + TextObjectArray[i].name + ".png";

                barMaterial.mainTexture = TextObjectArray[i] as Texture2D;
                // Waits until the frame finishes so that the new bar texture is in place before
                // the manual render.
                yield return new WaitForEndOfFrame();
                RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 32);
                mCamera.targetTexture = mRender;//输出到贴图
                mCamera.Render();//手动渲染一次
                // ReadPixels reads from the active RenderTexture, so it must be made active before
                // the read and cleared afterwards.
                RenderTexture.active = mRender;
                Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGBA32, false);
                mTexture.ReadPixels(mRect, 0, 0);
                mTexture.Apply();
                mCamera.targetTexture = null;
                RenderTexture.active = null;
                // The camera and active slot are released before the RenderTexture is destroyed,
                // so neither one points at a destroyed texture.
                GameObject.Destroy(mRender);
                // Yielding a plain object waits one frame before encoding.
                yield return mTexture;
                try
                {
                    byte[] byteLarges = mTexture.EncodeToPNG();
                    File.WriteAllBytes(largefullPath, byteLarges);
                    // Integer arithmetic: with 3 textures, step 0 gives 50*1/3 = 16 and then
                    // 100*1/3 = 33, and the last step reaches exactly 100.
                    currentAmout = 50 * (i + 1) / TextObjectArray.Length;
                    SetUI();
                    mTexture = null;
                    byteLarges = null;
                    Resources.UnloadUnusedAssets();
                    GC.Collect();
                    string key = string.Format("{0}/{1}", _folderName, i.ToString() + TextObjectArray[i].name + ".png");
                    int uploaded = ossPath.Count;
                    // StartCoroutine runs UpLoadFile up to its first yield before returning, so
                    // the blocking upload has finished and ossPath is updated when the count check
                    // below runs.
                    StartCoroutine(UpLoadFile(largefullPath, key, ossPath));
                    currentAmout = 100 * (i + 1) / TextObjectArray.Length;
                    SetUI();
                    // The local PNG is deleted right after the upload so that only one image is on
                    // disk at a time.
                    if (File.Exists(largefullPath))
                    {
                        File.Delete(largefullPath);
                    }
                    // Success is judged by whether ossPath grew during this step.
                    MessageCenter.text += ossPath.Count > uploaded ? "      上传成功\n" : "      上传失败\n";
                    MessageCenter.text += "     Path：" + ossPath.LastOrDefault() + "\n";
                }
                catch (Exception err)
                {
                    MessageCenter.text += "上传失败" + "         原因:" + err.ToString() + "\n";
                }

            }
            {
                barMaterial.mainTexture = barOriTexture;
            }
            // 删除中间文件
            DelFolder();
            // Only a path for every texture lets the viewer be opened.
            SendBtnObject.SetActive(ossPath.Count == TextObjectArray.Length);
            CloseBtn.interactable = true;
            if (ossPath.Count == TextObjectArray.Length)
                MessageCenter.text += "所有文件上传成功\n";
        }
        /// <summary>
        /// Single-image capture: clears the bar texture, renders once, saves cc.png, uploads it
        /// under folderName/cc.png and restores barMaterial.
        /// </summary>
        private IEnumerator CaptureTexture(Camera mCamera, Rect mRect, string _path, string _folderName)
        {
            Debug.Log("mRect width:" + mRect.width + "  height:" + mRect.height);
            ossPath.Clear();
            string largefullPath = _path + "cc.png";
            // A null main texture renders the bars without a profile texture.
            barMaterial.mainTexture = null;
            yield return new WaitForEndOfFrame();
            RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 32);
            mCamera.targetTexture = mRender;//输出到贴图
            mCamera.Render();//手动渲染一次
            RenderTexture.active = mRender;
            Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGBA32, false);
            mTexture.ReadPixels(mRect, 0, 0);
            mTexture.Apply();
            mCamera.targetTexture = null;
            RenderTexture.active = null;
            GameObject.Destroy(mRender);
            yield return mTexture;
            try
            {
                byte[] byteLarges = mTexture.EncodeToPNG();
                File.WriteAllBytes(largefullPath, byteLarges);
                // currentAmout is still 0 here, so the bar shows 0% both times SetUI runs.
                SetUI();
                mTexture = null;
                byteLarges = null;
                Resources.UnloadUnusedAssets();
                GC.Collect();
                string key = string.Format("{0}/{1}", _folderName, "cc.png");
                StartCoroutine(UpLoadFile(largefullPath, key, ossPath));
                SetUI();
                if (File.Exists(largefullPath))
                {
                    File.Delete(largefullPath);
                }
                // With a single upload, success means exactly one path was collected.
                MessageCenter.text += ossPath.Count == 1 ? "      上传成功\n" : "      上传失败\n";
                MessageCenter.text += "     Path：" + ossPath.LastOrDefault() + "\n";
            }
            catch (Exception err)
            {
                MessageCenter.text += "上传失败" + "         原因:" + err.ToString() + "\n";
            }
            // 删除中间文件
            DelFolder();
            barMaterial.mainTexture = barOriTexture;
            // The send button is shown only when the one upload succeeded; the close button is
            // re-enabled in every case.
            SendBtnObject.SetActive(ossPath.Count == 1);
            CloseBtn.interactable = true;
            if (ossPath.Count == 1)
                MessageCenter.text += "所有文件上传成功\n";
        }

        /// <summary>
        /// Wraps the render data, typed by class name, in a JsonGaldeVexData envelope and opens
        /// TargetScheme with that JSON URL-escaped.
        /// </summary>
        private void OpenURL()
        {
            try
            {
                // Stays null for any other renderMode, and in that case nothing is opened.
                JsonGaldeVexData jsonGaldeVexData = null;
                if (renderMode == RenderMode.DoubleRender)
                {
                    // Double mode sends the full ossPath list together with the box size.
                    JsonGaldeVexRenderData jsonGaldeVexRenderData = new JsonGaldeVexRenderData(ossPath, widthM, heightM);
                    string JsonString = JsonUtility.ToJson(jsonGaldeVexRenderData);
                    jsonGaldeVexData = new JsonGaldeVexData(jsonGaldeVexRenderData.GetType().ToString(), JsonString);
                }
                else if (renderMode == RenderMode.SignalRernder)
                {
                    // Single mode sends only the first path, or null when nothing was uploaded.
                    JsonGaldeVexSignalRenderData jsonGaldeVexSignalRenderData = new JsonGaldeVexSignalRenderData(
                        ossPath.FirstOrDefault(),
                         widthM, heightM
                        );
                    string JsonString = JsonUtility.ToJson(jsonGaldeVexSignalRenderData);
                    Debug.Log("jsonGaldeVexSignalRenderData:" + JsonString);
                    jsonGaldeVexData = new JsonGaldeVexData(jsonGaldeVexSignalRenderData.GetType().ToString(), JsonString);
                }
                if (jsonGaldeVexData ==null)
                {
                    return;
                }
                string envelopeJson = JsonUtility.ToJson(jsonGaldeVexData);
                // The inner data is JSON stored as a string inside the envelope JSON, and the
                // whole envelope is URL-escaped onto the scheme.
                string url = Comm.VirtualCCHelper.TargetScheme + WWW.EscapeURL(envelopeJson);
                // Every platform branch makes the same OpenURL call.
                if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
                {
                    Application.OpenURL(url);
                }
                else if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    Application.OpenURL(url);
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    Application.OpenURL(url);
                }
                else
                {
                    Application.OpenURL(url);
                }
            }
            catch (Exception err)
            {
                // Any failure while building or opening the URL is logged and not raised.
                Debug.LogError(err.ToString());
            }
        }

        /// <summary>
        /// Writes the percentage as an integer and the bar fill as a fraction; 33.0 gives "33%" and
        /// 0.33.
        /// </summary>
        private void SetUI()
        {
            indicator.text = ((int)currentAmout).ToString() + "%";
            process.fillAmount = currentAmout / 100;
        }

        /// <summary>
        /// Appends the returned remote path to the list it is given; a null ossApi is logged and
        /// nothing is added, nor is anything for a failed upload.
        /// </summary>
        private IEnumerator UpLoadFile(string largefullPath, string key, List<string> ossPath)
        {
            if (ossApi == null)
            {
                Debug.LogError("ossApi is null");
            }
            else
            {
                // UploadFile runs synchronously inside the coroutine before the first yield.
                string ossPathS = ossApi.UploadFile(largefullPath, key);
                // A failed upload answers null in place of the URL.
                if (ossPathS != null)
                {
                    ossPath.Add(ossPathS);
                }
            }
            yield return null;
        }


        /// <summary>
        /// Resamples a texture by bilinear sampling at normalised coordinates j/width and i/height.
        /// For a 2x2 result, the samples fall at 0 and 0.5 on each axis.
        /// </summary>
        Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
            float incX = 1.0f / targetWidth;
            float incY = 1.0f / targetHeight;
            for (int i = 0; i < result.height; ++i)
            {
                for (int j = 0; j < result.width; ++j)
                {
                    Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                    result.SetPixel(j, i, newColor);
                }
            }

            result.Apply();
            return result;
        }
        /// <summary>
        /// Starts the multi-texture capture. The network check comes before the close button is
        /// locked, so a missing connection leaves the dialog closable. CreateFolder must run before
        /// SaveCapture because it sets FolderPath and folderName.
        /// </summary>
        public void DoubleRender()
        {
            renderMode = RenderMode.DoubleRender;
            Progress.SetActive(true);
            MessageCenter.text += "开始渲染\n";
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MessageCenter.text += "网络不可用\n";
                CloseBtn.interactable = true;
                return;
            }
            CloseBtn.interactable = false;
            MessageCenter.text += "已连接Wifi\n";
            SendBtnObject.SetActive(false);
            CreateFolder();
            SaveCapture(FolderPath, folderName);
        }
        /// <summary>
        /// Starts the single-image capture with the same checks and order as DoubleRender.
        /// </summary>
        public void SignalRender()
        {
            renderMode = RenderMode.SignalRernder;
            Progress.SetActive(true);
            MessageCenter.text += "开始渲染\n";
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                MessageCenter.text += "网络不可用\n";
                CloseBtn.interactable = true;
                return;
            }
            CloseBtn.interactable = false;
            MessageCenter.text += "已连接Wifi\n";
            SendBtnObject.SetActive(false);
            CreateFolder();
            SavePhotp(FolderPath, folderName);
        }
        private void CreateFolder()
        {
            // The folder name is a timestamp plus a random number from 1000 to 9998, since the
            // upper bound of Range for ints is exclusive. This keeps consecutive runs in separate
            // folders.
            folderName = string.Format("{0:yyyy-MMdd-HHmmss}", DateTime.Now) + "-" + UnityEngine.Random.Range(1000, 9999).ToString();
            if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor)
            {
                string dataPath = Application.dataPath;
                // On Windows the scratch folder sits next to the data folder, in its parent
                // directory.
                dataPath = dataPath.Substring(0, dataPath.LastIndexOf("/"));
                FolderPath = dataPath + "/LocalDB/" + folderName + "/";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                FolderPath = Application.persistentDataPath + "/LocalDB/" + folderName + "/";
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                FolderPath = Application.persistentDataPath + "/LocalDB/" + folderName + "/";
            }
            else
            {
                string dataPath = Application.dataPath;
                dataPath = dataPath.Substring(0, dataPath.LastIndexOf("/"));
                FolderPath = dataPath + "/LocalDB/" + folderName + "/";
            }
            if (!Directory.Exists(FolderPath))
            {
                Directory.CreateDirectory(FolderPath);
            }
        }
        /// <summary>
        /// Deletes the folder with any PNG that a failed step left in it.
        /// </summary>
        private void DelFolder()
        {
            if (Directory.Exists(FolderPath))
            {
                Directory.Delete(FolderPath, true);
            }
        }
        /// <summary>
        /// Hides the send and progress UI, then opens the URL built from the last capture's ossPath
        /// and size.
        /// </summary>
        public void SendSolraTro()
        {
            SendBtnObject.SetActive(false);
            Progress.SetActive(false);
            OpenURL();
        }
    }
}
