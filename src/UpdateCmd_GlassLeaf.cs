using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

/// <summary>
/// Leaf update command (502): the Update_GlassLeaf logic of UpdateCommand, kept with its typed parameter so the
/// saved command log restores it, and reporting its target for delete and undo.
/// </summary>
class UpdateCmd_GlassLeaf : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIGlassLeafParameter _paramterObj;

    public int cmdID = 502;
    public UpdateCmd_GlassLeaf(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIGlassLeafParameter;
    }
    public void Execute()
    {
        if (_paramterObj.GlassLeaf == null)
        {
            _paramterObj.GlassLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Leaf;
        }
        new UpdateCommand(id, _paramterObj).Execute();
    }
    //撤销操作
    public void Undo()
    {
        if (_paramterObj.GlassLeaf == null)
        {
            _paramterObj.GlassLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Leaf;
        }
        new UpdateCommand(id, _paramterObj).Undo();
    }
    public virtual string SaveToString()
    {
        return JsonUtility.ToJson(this);
    }
    public virtual int GetCmdID()
    {
        return cmdID;
    }
    public virtual int GetTargetID()
    {
        return _paramterObj.TargetID;
    }
    public virtual CCBase GetCCBase()
    {
        return _paramterObj.GlassLeaf;
    }
}
