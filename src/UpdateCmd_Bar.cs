using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

/// <summary>
/// Bar update command (501): the Update_Bar logic of UpdateCommand, kept with its typed parameter so the
/// saved command log restores it, and reporting its target for delete and undo.
/// </summary>
class UpdateCmd_Bar : ICmd
{
    [SerializeField]
    private int id = -1;
    [SerializeField]
    private UIBarParameter _paramterObj;

    public int cmdID = 501;
    public UpdateCmd_Bar(int _id, BaseParameter paramterObj)
    {
        id = _id;
        _paramterObj = paramterObj as UIBarParameter;
    }
    public void Execute()
    {
        if (_paramterObj.Bar == null)
        {
            _paramterObj.Bar = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Bar;
        }
        new UpdateCommand(id, _paramterObj).Execute();
    }
    //撤销操作
    public void Undo()
    {
        if (_paramterObj.Bar == null)
        {
            _paramterObj.Bar = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as Bar;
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
        return _paramterObj.Bar;
    }
}
