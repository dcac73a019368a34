/*
 * Draws and maintains an outline for a shape object through a child LineRenderer named
 * "LineFrame", and refreshes the object's position and mesh collider. Assigning Vertices4World or
 * ptNumber stores the value and rebuilds the outline, ordering the vertices by point count and
 * typeName. Assigning FullLine 0 switches the outline to the half-line material. Mode
 * notifications show or hide the outline, and every outline change is skipped while OutLine is
 * false.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Rendering;
using Assets.Scripts.Comm;


public class SelfManager : MonoBehaviour
{
    public bool OutLine = true;
    public Vector3 LocalPos;
    /// <summary>
    /// SetLine reads these by index, so the array needs at least ptNumber entries.
    /// </summary>
    public Vector3[] verticesWorld;
    public Vector3[] Vertices4;
    private int _ptNumber;
    public string typeName;
    public Vector3[] Vertices4World
    {
        get { return verticesWorld; }
        set
        {
            // Each assignment rebuilds the outline, so setting vertices and point count one after
            // the other rebuilds twice. If ptNumber 4 is set while the vertices are still null,
            // the first rebuild throws and is logged, and the second one succeeds.
            SetVertices(value);
        }
    }

    public int ptNumber
    {
        get { return _ptNumber; }
        set
        {
            SetPtNumber(value);
        }
    }
    int fullLine = 1;
    public int FullLine
    {
        get
        {
            return fullLine;
        }
        set
        {
            SetLine(value);
        }

    }

    private void SetLine(int value)
    {
        fullLine = value;
        // Setting a nonzero value only stores it; the full-line material comes back at the next
        // rebuild through Vertices4World or ptNumber.
        if (!OutLine) return;
        if (fullLine == 0)
        {
            LineRenderer mLineFrame = null;
            // The loop keeps the last child named "LineFrame", the same lookup that SetLine and
            // EnterMode use.
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.name == "LineFrame")
                {
                    mLineFrame = transform.GetChild(i).GetComponent<LineRenderer>();
                }
            }
            if (mLineFrame == null)
            {
                GameObject go = new GameObject();
                go.transform.SetParent(gameObject.transform);
                go.transform.localPosition = new Vector3(0, 0, -0.001f);
                go.name = "LineFrame";
                mLineFrame = go.AddComponent<LineRenderer>();
            }
            //设置贴图
            if (_halfLineMat == null)
                _halfLineMat = Resources.Load<Material>("Materials/HalfLine");
            mLineFrame.material = _halfLineMat;
        }
    }


    // Use this for initialization
    void Start()
    {
        //加载模式通知
        NotificationCenter.DefaultCenter().AddObserver(this, "EnterMode");
    }

    void EnterMode(Notification note)
    {
        if (!OutLine) return;
        // The data is cast to string, so non-string data throws. "TwoMode" shows the outline
        // except on Glass, "ThreeMode" hides it, and any other value changes nothing.
        if (note.data != null)
        {
            string enterType = (string)note.data;
            LineRenderer mLineFrame = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.name == "LineFrame")
                {
                    mLineFrame = transform.GetChild(i).GetComponent<LineRenderer>();
                }
            }
            if (enterType == "TwoMode")
            {
                //二维隐藏玻璃线框(不是整体线框，只是玻璃线框)
                if (typeName == "Glass")
                {
                    return;
                }
                else
                {
                    if (mLineFrame != null)
                        mLineFrame.enabled = true;
                }
            }
            else if (enterType == "ThreeMode")
            {
                if (mLineFrame != null)
                    mLineFrame.enabled = false;
            }
            else
            {

            }
        }
    }

    private void SetVertices(Vector3[] value)
    {
        verticesWorld = value;
        SetLine();
    }

    private void SetPtNumber(int value)
    {
        _ptNumber = value;
        SetLine();
    }

    public GameObject OwnGameObject;
    void SetLine()
    {
        if (!OutLine) return;

        try
        {
            LineRenderer mLineFrame = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.name == "LineFrame")
                {
                    mLineFrame = transform.GetChild(i).GetComponent<LineRenderer>();
                }
            }
            if (mLineFrame == null)
            {
                GameObject go = new GameObject();
                go.transform.SetParent(gameObject.transform);
                go.transform.localPosition = new Vector3(0, 0, -0.001f);
                go.name = "LineFrame";
                mLineFrame = go.AddComponent<LineRenderer>();
            }
            Vector3[] vecPack = new Vector3[_ptNumber];
            List<Vector3> listVec = new List<Vector3>();

            // Counts 3 and 5 copy the vertices in order. Any count not handled here leaves the
            // frame's previous positions in place, unless the object is an ArcBar.
            if (_ptNumber == 3)
            {
                mLineFrame.positionCount = _ptNumber;
                for (int i = 0; i < _ptNumber; i++)
                {
                    var newVector = new Vector3(Vertices4World[i].x, Vertices4World[i].y, Vertices4World[i].z);
                    mLineFrame.SetPosition(i, newVector);
                }
            }
            if (_ptNumber == 4)
            {
                // Four corners are drawn as 0, 1, 3, 2 and back to 0, five positions in all, so
                // the outline closes without relying on loop.
                mLineFrame.positionCount = _ptNumber + 1;
                mLineFrame.SetPosition(0, Vertices4World[0]);
                mLineFrame.SetPosition(1, Vertices4World[1]);
                mLineFrame.SetPosition(2, Vertices4World[3]);
                mLineFrame.SetPosition(3, Vertices4World[2]);
                mLineFrame.SetPosition(4, Vertices4World[0]);
            }

            if (_ptNumber == 5)
            {
                mLineFrame.positionCount = _ptNumber;
                for (int i = 0; i < _ptNumber; i++)
                {
                    var newVector = new Vector3(Vertices4World[i].x, Vertices4World[i].y, Vertices4World[i].z);
                    mLineFrame.SetPosition(i, newVector);
                }
            }

            if (_ptNumber == 8)
            {
                if (typeName == "Glass")
                {
                    // Glass takes 0, 1, 3, 7, 6 and back to 0, and the frame is then disabled
                    // below before any styling.
                    mLineFrame.positionCount = 6;
                    mLineFrame.SetPosition(0, Vertices4World[0]);
                    mLineFrame.SetPosition(1, Vertices4World[1]);
                    mLineFrame.SetPosition(2, Vertices4World[3]);
                    mLineFrame.SetPosition(3, Vertices4World[7]);
                    mLineFrame.SetPosition(4, Vertices4World[6]);
                    mLineFrame.SetPosition(5, Vertices4World[0]);
                }
                else
                {
                    // With exactly eight vertices the path visits 2, 0, 1, 3, 4, 6, 7, 5 and ends
                    // on 4, nine positions. Any other vertex count leaves the positions unchanged.
                    if (Vertices4World.Length == _ptNumber)
                    {
                        mLineFrame.positionCount = _ptNumber + 1;
                        mLineFrame.SetPosition(0, Vertices4World[2]);
                        mLineFrame.SetPosition(1, Vertices4World[0]);
                        mLineFrame.SetPosition(2, Vertices4World[1]);
                        mLineFrame.SetPosition(3, Vertices4World[3]);
                        mLineFrame.SetPosition(4, Vertices4World[4]);
                        mLineFrame.SetPosition(5, Vertices4World[6]);
                        mLineFrame.SetPosition(6, Vertices4World[7]);
                        mLineFrame.SetPosition(7, Vertices4World[5]);
                        mLineFrame.SetPosition(8, Vertices4World[4]);
                    }
                }
            }
            // Glass returns before styling with its frame disabled, and EnterMode never re-enables
            // a Glass frame.
            if (typeName == "Glass")
            {
                mLineFrame.enabled = false;
                return;
            }
            else if (typeName == "ArcBar")
            {
                // ArcBar replaces any positions set above with its first ptNumber vertices in
                // order; for example, ptNumber 4 gives four open positions instead of the closed
                // five. With ptNumber 0 it returns before styling.
                if (_ptNumber == 0)
                {
                    return;
                }
                else
                {
                    mLineFrame.positionCount = _ptNumber;
                    for (int i = 0; i < _ptNumber; i++)
                    {
                       mLineFrame.SetPosition(i, Vertices4World[i]);
                    }
                }
            }
            mLineFrame.receiveShadows = false;
            mLineFrame.shadowCastingMode = ShadowCastingMode.Off;
            AnimationCurve widthCurve = new AnimationCurve();
            // A flat curve of 0.5 at both ends gives a uniform width of half of
            // VirtualCCHelper.LinerWidth.
            widthCurve.AddKey(0, 0.5f);
            widthCurve.AddKey(1, 0.5f);
            mLineFrame.widthCurve = widthCurve;
            mLineFrame.widthMultiplier = VirtualCCHelper.LinerWidth;

            //设置材质
            if (_fullLineMat == null)
                _fullLineMat = Resources.Load<Material>("Materials/FullLine");

            mLineFrame.numCornerVertices = 90;
            // A FullLine of 0 keeps the half-line material that it set.
            mLineFrame.material = fullLine == 0 && _halfLineMat != null ? _halfLineMat : _fullLineMat;
            mLineFrame.useWorldSpace = false;
            mLineFrame.sortingOrder = 1;
            // Every branch sets loop to false, so a closed outline comes only from repeating its
            // first vertex.
            if (mLineFrame.positionCount == 3)
            {
                mLineFrame.loop = false;
            }
            else if (mLineFrame.positionCount == 4)
            {
                mLineFrame.loop = false;
            }
            else if (mLineFrame.positionCount == 6)
            {
                mLineFrame.loop = false;
            }
            else
            {
                mLineFrame.loop = false;
            }
        }
        catch (Exception ex)
        {
            // Errors such as a null or short vertex array are logged, not rethrown, so a failed
            // rebuild can leave the frame partly updated.
            Debug.Log(ex);
        }

    }
    private Material _fullLineMat;
    private Material _halfLineMat;

    #region 刷新负对象相关操作


    /// <summary>
    /// The collider is rebuilt in a coroutine, so it is not yet updated when Refresh returns.
    /// </summary>
    public void Refresh()
    {
        RefreshTransform();
        // 刷新碰撞Mesh
        StartCoroutine(RefreshMeshCollider());
    }

    /// <summary>
    /// 刷新父对象的变换信息(Transform)
    /// </summary>
    public void RefreshTransform()
    {
        this.transform.localPosition = this.LocalPos;
    }
    /// <summary>
    /// 刷新Mesh碰撞器的范围,线框模型的BoxCollider不好刷新范围，所以自己写了这个功能.
    /// </summary>
    IEnumerator RefreshMeshCollider()
    {
        MeshCollider meshCollider = this.GetComponent<MeshCollider>();
        if (meshCollider != null)
            Destroy(meshCollider);
        yield return new WaitForSeconds(0.1f);
        try
        {
            MeshCollider mc = this.GetComponent<MeshCollider>();
            if (mc == null)
                gameObject.AddComponent<MeshCollider>();
        }
        catch
        {
            Debug.LogError("Add Mesh Collider Error");
        }
        yield return null;
    }
    

    #endregion
}
