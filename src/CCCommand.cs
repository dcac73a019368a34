/*
 * Undoable editing commands for a window design canvas, each implementing ICmd with Execute, Undo,
 * a JSON snapshot and identifying getters. Create commands pass a typed parameter object and an id
 * to the DesignCanvas on VirtualCCHelper.RootGroupObject (the generic one uses a given object
 * instead) and undo by that same id. Update commands write new values into a live Frame, Bar or
 * Leaf, then call ReCal; their Undo writes the earlier values back. DeleteCommand collects related
 * ids from VirtualCCHelper.DrawTree during Execute, hands them to CCCenterView and reuses the same
 * lists on Undo.
 */
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;
using Assets.Scripts.Views;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Generic create command whose canvas is whatever DesignCanvas sits on the GameObject given at
/// construction, rather than the shared root group.
/// </summary>
class CreateCommand<T> : ICmd where T : BaseParameter
{
    /// <summary>
    /// The same id goes to OnAdd in Execute and to OnUndo in Undo, so it must stay unchanged
    /// between the two calls for Undo to remove what Execute added.
    /// </summary>
    [SerializeField]
    private int id = -1;
    /// <summary>
    /// Not marked SerializeField, so SaveToString leaves the target object out of its JSON.
    /// </summary>
    private GameObject _object;
    [SerializeField]
    private T _paramterObj;
    public CreateCommand(int _id, GameObject obj, T paramterObj)
    {
        id = _id;
        _object = obj;
        _paramterObj = paramterObj;
    }
    public void Execute()
    {
        // Throws if the object has no DesignCanvas, since GetComponent then returns null.
        _object.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        _object.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        // JsonUtility writes public fields and private fields marked SerializeField, so id and the
        // parameter object appear in the output and _object does not.
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        // Always -1 here, unlike the typed create commands below, which return their cmdID field.
        return -1;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Update command that branches on the parameter's type tag to pick a frame, bar or glass-leaf
/// update; a tag matching none of the three makes Execute and Undo do nothing.
/// </summary>
class UpdateCommand : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private BaseParameter _paramterObj;
    public UpdateCommand(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj;
    }
    public void Execute()
    {
        // The tag must agree with the parameter's real class: the as cast returns null on a
        // mismatch, and the next member access throws.
        if (_paramterObj.type == CommandType.Update_Frame)
        {
            var param = (_paramterObj as UIFrameParameter);
            // A stored Frame without an AttachObject is replaced by the current object registered
            // under TargetID in VirtualCCHelper.ReleationMap before any values are written.
            if (param.Frame.AttachObject == null) {
                param.Frame = VirtualCCHelper.ReleationMap[param.TargetID] as Frame;
            }
            // The Pre fields take the old values and the live fields take the new ones, so the
            // frame holds both states when ReCal runs; ReCal comes last so it works on the
            // complete set.
            param.Frame.WallHeightMMPre = param.PreData.WallHeightMM;
            param.Frame.WallHeightMM = param.CurrentData.WallHeightMM;
            param.Frame.P1MMPre = param.PreData.P1MM;
            param.Frame.P2MMPre = param.PreData.P2MM;
            param.Frame.P1MM = param.CurrentData.P1MM;
            param.Frame.P2MM = param.CurrentData.P2MM;
            // The join type has no Pre counterpart; the frame simply takes the new value.
            param.Frame.FrameBarJoinType = param.CurrentData.BarJonType;
            param.Frame.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_Bar)
        {
            var param = (_paramterObj as UIBarParameter);
            if (param.Bar.AttachObject == null)
            {
                param.Bar = VirtualCCHelper.ReleationMap[param.TargetID] as Bar;
            }
            param.Bar._barAlign = param.CurrentData.Align;
            // The offset arrives in millimetres and is scaled to metres, then formatted with
            // MAccuracy and parsed back, which rounds it to that precision. For example, 250
            // becomes 0.25.
            float _off = param.CurrentData.Offset;
            //由于现在数据还是传的MM，现在统一用米作为单位
            _off = float.Parse((_off * 0.001f).ToString(VirtualCCHelper.MAccuracy));
            // Offsets measured from an Up or Right reference bar point the opposite way, so 0.25
            // becomes -0.25 and the bar moves down or left.
            if (param.CurrentData.RefBar == RefBarPos.Up || param.CurrentData.RefBar == RefBarPos.Right)
            {
                _off = -_off;
            }
            // A horizontal bar moves along y and a vertical bar moves along x, with both endpoints
            // shifted by the same amount. Any other bar keeps its position and gets only the new
            // alignment and ReCal.
            if (param.Bar.IsHorizontal())
            {
                param.Bar.UpdateBar(param.Bar.P1M + new Vector2(0, _off), param.Bar.P2M + new Vector2(0, _off));
            }
            else if (param.Bar.IsVertical())
            {
                param.Bar.UpdateBar(param.Bar.P1M + new Vector2(_off, 0), param.Bar.P2M + new Vector2(_off, 0));
            }
            else
            {
                //斜框暂不了处理
            }
            // ReCal runs for every bar, moved or not, so an alignment change alone still takes
            // effect.
            param.Bar.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_GlassLeaf)
        {
            var param = (_paramterObj as UIGlassLeafParameter);
            if (param.GlassLeaf.AttachObject == null)
            {
                param.GlassLeaf = VirtualCCHelper.ReleationMap[param.TargetID] as Leaf;
            }
            // The leaf takes open way, angle and join type from CurrentData; no previous values
            // are stored on the leaf itself.
            param.GlassLeaf.LeafOpenWay = param.CurrentData._leafOpenWay;
            param.GlassLeaf.Angle = param.CurrentData._angle;
            param.GlassLeaf.BarJoinType = param.CurrentData._frameJoinType;
            param.GlassLeaf.ReCal();
        }
    }
    //撤销操作
    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_Frame)
        {
            // A frame rebuilt since has lost its AttachObject, so the live one is looked up by
            // TargetID, as Execute does.
            var param = (_paramterObj as UIFrameParameter);
            if (param.Frame.AttachObject == null)
            {
                param.Frame = VirtualCCHelper.ReleationMap[param.TargetID] as Frame;
            }
            // Undo mirrors Execute: the Pre fields receive the values being undone and the live
            // fields get PreData back, so ReCal sees the undone state as the previous one.
            param.Frame.WallHeightMMPre = param.CurrentData.WallHeightMM;
            param.Frame.WallHeightMM = param.PreData.WallHeightMM;
            param.Frame.P1MMPre = param.CurrentData.P1MM;
            param.Frame.P2MMPre = param.CurrentData.P2MM;
            param.Frame.P1MM = param.PreData.P1MM;
            param.Frame.P2MM = param.PreData.P2MM;
            param.Frame.FrameBarJoinType = param.PreData.BarJonType;
            param.Frame.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_Bar)
        {
            var param = (_paramterObj as UIBarParameter);
            if (param.Bar.AttachObject == null)
            {
                param.Bar = VirtualCCHelper.ReleationMap[param.TargetID] as Bar;
            }
            // Alignment is restored from PreData, but the position is restored by reversing the
            // shift Execute applied.
            param.Bar._barAlign = param.PreData.Align;
            // CurrentData.Offset is read again on purpose, with the same scaling and sign, so
            // subtracting it cancels the earlier addition. For example, a horizontal bar at y 1.0
            // with offset 250 against an Up reference goes to 1.25 on Execute and back to 1.0 on
            // Undo.
            float _off = param.CurrentData.Offset;
            //由于现在数据还是传的MM，现在统一用米作为单位
            _off = float.Parse((_off * 0.001f).ToString(VirtualCCHelper.MAccuracy));
            if (param.CurrentData.RefBar == RefBarPos.Up || param.CurrentData.RefBar == RefBarPos.Right)
            {
                _off = -_off;
            }
            if (param.Bar.IsHorizontal())
            {
                // Subtraction here matches the addition in Execute, for the same horizontal or
                // vertical branch.
                param.Bar.UpdateBar(param.Bar.P1M - new Vector2(0, _off), param.Bar.P2M - new Vector2(0, _off));
            }
            else if (param.Bar.IsVertical())
            {
                param.Bar.UpdateBar(param.Bar.P1M - new Vector2(_off, 0), param.Bar.P2M - new Vector2(_off, 0));
            }
            else
            {
                //斜框暂不了处理
            }
            param.Bar.ReCal();
        }
        else if (_paramterObj.type == CommandType.Update_GlassLeaf)
        {
            var param = (_paramterObj as UIGlassLeafParameter);
            if (param.GlassLeaf.AttachObject == null)
            {
                param.GlassLeaf = VirtualCCHelper.ReleationMap[param.TargetID] as Leaf;
            }
            // The leaf settings come straight from PreData, which fully replaces what Execute
            // wrote.
            param.GlassLeaf.LeafOpenWay = param.PreData._leafOpenWay;
            param.GlassLeaf.Angle = param.PreData._angle;
            param.GlassLeaf.BarJoinType = param.PreData._frameJoinType;
            param.GlassLeaf.ReCal();
        }
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return -1;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Deletes a drawn element together with everything tied to it, through CCCenterView on the given
/// GameObject.
/// </summary>
class DeleteCommand : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private int targetID = -1;
    /// <summary>
    /// Both lists are filled only by Execute and carry no SerializeField, so they live only in
    /// memory and are absent from SaveToString output.
    /// </summary>
    private List<int> delIDList;
    private List<int> contionRelIDList;
    public GameObject gameObject;

    /// <summary>
    /// Command ids: the create commands in this file use the 100s, the frame update uses 500 and
    /// delete uses 800. As public fields they are also written into the JSON.
    /// </summary>
    public int cmdID = 800;
    
    public DeleteCommand(int _id, int _targetID, GameObject _gameObject)
    {
        id = _id;
        targetID = _targetID;
        gameObject = _gameObject;
    }
    public void Execute()
    {
        // Takes the first DrawTree node whose Data equals targetID; any later nodes with the same
        // Data are ignored.
        var node = VirtualCCHelper.DrawTree.Nodes.FirstOrDefault(x => x.Data == targetID);
        // The two id lists are gathered before anything is deleted, because once OnDel runs the
        // tree no longer holds these relations.
        delIDList = VirtualCCHelper.GetAllReleationID(node,true);//获得所有的联系
        contionRelIDList = VirtualCCHelper.GetContionReleationID(node, true);//获得约束关系的
        gameObject.GetComponent<CCCenterView>().OnDel(delIDList, contionRelIDList);
    }
    //撤销操作
    public void Undo()
    {
        // Undo passes back the lists recorded by Execute, so it must come after Execute on the
        // same instance; before that, both lists are still null.
        gameObject.GetComponent<CCCenterView>().OnDelUndo(delIDList, contionRelIDList);

    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return this.cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Creates a frame on the root group's DesignCanvas; the other CreateCmd_ classes follow the same
/// pattern with a different parameter type and cmdID.
/// </summary>
class CreateCmd_Frame : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private FrameParameter _paramterObj;

    /// <summary>
    /// Returned by GetCmdID, which lets a caller tell this command apart from the other ICmd types.
    /// </summary>
    public int cmdID = 100;

    public CreateCmd_Frame(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // The as cast leaves the field null if the argument is some other BaseParameter subclass,
        // and OnAdd then receives null.
        _paramterObj = paramterObj as FrameParameter;
    }
    public void Execute()
    {
        // Uses the static VirtualCCHelper.RootGroupObject, so that object must exist and carry a
        // DesignCanvas whenever the command runs or is undone.
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        // Undo relies only on the id, so removal does not depend on the parameter object.
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
class CreateCmd_Bar : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private BarParameter _paramterObj;

    /// <summary>
    /// Bar creation uses 101; the id is stored in the JSON alongside the BarParameter.
    /// </summary>
    public int cmdID = 101;


    public CreateCmd_Bar(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as BarParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Same add-and-undo-by-id pattern, applied to a GlassParameter with cmdID 102.
/// </summary>
class CreateCmd_Glass : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private GlassParameter _paramterObj;
    public int cmdID = 102;

    public CreateCmd_Glass(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as GlassParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Same pattern for a FlyScreenParameter with cmdID 103.
/// </summary>
class CreateCmd_FlyScreen : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private FlyScreenParameter _paramterObj;

    public int cmdID = 103;
    public CreateCmd_FlyScreen(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as FlyScreenParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Adds a single leaf from a LeafParameter with cmdID 104.
/// </summary>
class CreateCmd_GlassLeaf : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private LeafParameter _paramterObj;
    public int cmdID = 104;
    public CreateCmd_GlassLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as LeafParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}

/// <summary>
/// Takes a DoubleLeafParameter, the same type as CreateCmd_DoubleScreenLeaf; only the cmdID (106
/// here, 107 there) tells the two apart.
/// </summary>
class CreateCmd_DoubleGlassLeaf : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private DoubleLeafParameter _paramterObj;
    public int cmdID = 106;
    public CreateCmd_DoubleGlassLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as DoubleLeafParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}

/// <summary>
/// Shares the parameter type and behaviour of CreateCmd_DoubleGlassLeaf; the value 107 is what
/// distinguishes it.
/// </summary>
class CreateCmd_DoubleScreenLeaf : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private DoubleLeafParameter _paramterObj;
    public int cmdID = 107;
    public CreateCmd_DoubleScreenLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as DoubleLeafParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}

/// <summary>
/// Sash creation from a SashParameter, with cmdID 108.
/// </summary>
class CreateCmd_Sashs : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private SashParameter _paramterObj;
    public int cmdID = 108;
    public CreateCmd_Sashs(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as SashParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Folding-leaf creation from a FoldLeafParameter, with cmdID 109.
/// </summary>
class CreateCmd_FoldLeaf : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private FoldLeafParameter _paramterObj;
    public int cmdID = 109;
    public CreateCmd_FoldLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as FoldLeafParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}

/// <summary>
/// Uses LeafParameter like CreateCmd_GlassLeaf, but is reported as 110 instead of 104.
/// </summary>
class CreateCmd_LeafInLeaf : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private LeafParameter _paramterObj;

    public int cmdID = 110;
    public CreateCmd_LeafInLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as LeafParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Join bar creation from a JoinBarParameter, with cmdID 111.
/// </summary>
class CreateCmd_JoinBar : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private JoinBarParameter _paramterObj;
    public int cmdID = 111;
    public CreateCmd_JoinBar(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as JoinBarParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Corner bar creation from a CornerBarParameter, with cmdID 112.
/// </summary>
class CreateCmd_CornerBar : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private CornerBarParameter _paramterObj;
    public int cmdID = 112;
    public CreateCmd_CornerBar(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as CornerBarParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Wall creation from a WallParameter, with cmdID 113.
/// </summary>
class CreateCmd_Wall : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private WallParameter _paramterObj;
    public int cmdID = 113;
    public CreateCmd_Wall(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as WallParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Creates from a SecurityParameter with cmdID 114, the highest create id in this file.
/// </summary>
class CreateCmd_SecurityFrame : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private SecurityParameter _paramterObj;
    public int cmdID = 114;
    public CreateCmd_SecurityFrame(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as SecurityParameter;
    }
    public void Execute()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnAdd(_paramterObj, id);
    }
    //撤销操作
    public void Undo()
    {
        VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().OnUndo(id);
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return -1;
    }
    public virtual CCBase GetCCBase()
    {
        return null;
    }
}
/// <summary>
/// Frame-only update command. Unlike UpdateCommand, it also carries the horizontal and vertical bar
/// info modes and reports its target id and frame.
/// </summary>
class UpdateCmd_Frame : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIFrameParameter _paramterObj;

    public int cmdID = 500;
    public UpdateCmd_Frame(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIFrameParameter;
    }
    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_Frame)
        {
            var param = _paramterObj;
            // The null check must come first, since reading AttachObject on a null Frame would
            // throw. A Frame that is present but detached is then re-resolved from ReleationMap in
            // the same way.
            if (param.Frame == null)
            {
                param.Frame = VirtualCCHelper.ReleationMap[param.TargetID] as Frame;
            }
            if (param.Frame.AttachObject == null)
            {
                param.Frame = VirtualCCHelper.ReleationMap[param.TargetID] as Frame;
            }
            // The old values go into the Pre fields before the new ones are written, and ReCal
            // runs only after all nine assignments.
            param.Frame.WallHeightMMPre = param.PreData.WallHeightMM;
            param.Frame.P1MMPre = param.PreData.P1MM;
            param.Frame.P2MMPre = param.PreData.P2MM;
            param.Frame.WallHeightMM = param.CurrentData.WallHeightMM;
            param.Frame.P1MM = param.CurrentData.P1MM;
            param.Frame.P2MM = param.CurrentData.P2MM;
            param.Frame.FrameBarJoinType = param.CurrentData.BarJonType;
            // The bar info modes have no Pre fields on the frame, so Undo restores them only from
            // PreData.
            param.Frame.HBarInfoMode = param.CurrentData.hBarInfoModeEnum;
            param.Frame.VBarInfoMode = param.CurrentData.vBarInfoModeEnum;
            param.Frame.ReCal();
        }
    }
    //撤销操作
    public void Undo()
    {
        if (_paramterObj.type == CommandType.Update_Frame)
        {
            var param = _paramterObj;

            // Undo repeats both re-resolve checks, because the frame may have been rebuilt after
            // Execute ran.
            if (param.Frame == null)
            {
                param.Frame = VirtualCCHelper.ReleationMap[param.TargetID] as Frame;
            }
            if (param.Frame.AttachObject == null)
            {
                param.Frame = VirtualCCHelper.ReleationMap[param.TargetID] as Frame;
            }
            // The states are swapped: CurrentData becomes the frame's previous values and PreData
            // its live values. For example, a WallHeightMM change from 2000 to 2400 leaves
            // WallHeightMMPre 2400 and WallHeightMM 2000 after Undo.
            param.Frame.WallHeightMMPre = param.CurrentData.WallHeightMM;
            param.Frame.P1MMPre = param.CurrentData.P1MM;
            param.Frame.P2MMPre = param.CurrentData.P2MM;
            param.Frame.WallHeightMM = param.PreData.WallHeightMM;
            param.Frame.P1MM = param.PreData.P1MM;
            param.Frame.P2MM = param.PreData.P2MM;
            param.Frame.FrameBarJoinType = param.PreData.BarJonType;
            param.Frame.HBarInfoMode = param.PreData.hBarInfoModeEnum;
            param.Frame.VBarInfoMode = param.PreData.vBarInfoModeEnum;
            param.Frame.ReCal();
        }
    }
    public virtual string SaveToString()
    {
        return UnityEngine.JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        // Unlike the other commands, this reports the real TargetID from the parameter, so callers
        // can find which element was updated.
        return _paramterObj.TargetID;
    }
    public virtual CCBase GetCCBase()
    {
        // Returns the parameter's current Frame, which Execute or Undo may have replaced with the
        // live object from ReleationMap.
        return _paramterObj.Frame;
    }
}
