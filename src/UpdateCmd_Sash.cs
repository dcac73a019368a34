/*
 * Applies and reverts an edit to a sash: its count, path way type, join type and leaf open way.
 * Execute copies these from CurrentData onto the target. It then calls UpdateSash on the
 * DesignCanvas found on VirtualCCHelper.RootGroupObject, passing the parameter and CurrentData.
 * Undo does the same with PreData. No ReCal is called here. The target BaseSash comes from
 * VirtualCCHelper.ReleationMap by TargetID when the cached one is null or its AttachObject is
 * null.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_Sash : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UIBaseSashParameter _paramterObj;
    /// <summary>
    /// Public, so JsonUtility serializes it together with id and the parameter.
    /// </summary>
    public int cmdID = 504;
    public UpdateCmd_Sash(int _id, BaseParameter paramterObj) {
        id = _id;
        // Null for any argument that is not a UIBaseSashParameter.
        _paramterObj = paramterObj as UIBaseSashParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_Sash) {
            if (_paramterObj.BaseSash == null) {
                _paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
            }
            // Replaces a cached sash whose AttachObject has been cleared with the map's current
            // entry.
            if (_paramterObj.BaseSash.AttachObject == null)
            {
                _paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
            }
            // The snapshot's frameJoinType feeds BarJoinType, and the canvas call comes after all
            // four writes.
            _paramterObj.BaseSash.Count = _paramterObj.CurrentData.count;
            _paramterObj.BaseSash._pathWayType = _paramterObj.CurrentData.pathWayType;
            _paramterObj.BaseSash.BarJoinType = _paramterObj.CurrentData.frameJoinType;
            _paramterObj.BaseSash._leafOpenWay = _paramterObj.CurrentData.leafOpenWay;
            // The snapshot is passed explicitly alongside the parameter, so the canvas receives
            // the data set just applied rather than choosing one itself.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().UpdateSash(_paramterObj, _paramterObj.CurrentData);
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_Sash) {
            if (_paramterObj.BaseSash == null) {
                _paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
            }
            if (_paramterObj.BaseSash.AttachObject == null)
            {
                _paramterObj.BaseSash = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as BaseSash;
            }
            _paramterObj.BaseSash.Count = _paramterObj.PreData.count;
            _paramterObj.BaseSash._pathWayType = _paramterObj.PreData.pathWayType;
            _paramterObj.BaseSash.BarJoinType = _paramterObj.PreData.frameJoinType;
            _paramterObj.BaseSash._leafOpenWay = _paramterObj.PreData.leafOpenWay;
            // Passes PreData, which matches the values just written.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().UpdateSash(_paramterObj, _paramterObj.PreData);
        }
    }

    public virtual string SaveToString() {
        //这是序列化操作
        return JsonUtility.ToJson(this);
    }

    public virtual int GetCmdID() {
        return cmdID;
    }

    public virtual int GetTargetID() {
        return _paramterObj.TargetID;
    }

    public virtual CCBase GetCCBase()
    {
        // Returns null rather than the resolved sash.
        return null;
    }
}
