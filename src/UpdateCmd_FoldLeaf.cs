/*
 * Applies and reverts an edit to a fold leaf. Execute writes the left and right counts, the open
 * method, the join type and the joint-bar flag from CurrentData onto the target, and Undo writes
 * the same five from PreData. It does not call ReCal itself. Instead it hands the parameter to the
 * DesignCanvas component on VirtualCCHelper.RootGroupObject through UpdateFoldLeaf. The target is
 * taken from VirtualCCHelper.ReleationMap by TargetID when the cached FoldLeaf is null or
 * detached.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_FoldLeaf : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UIFoldLeafParameter _paramterObj;
    /// <summary>
    /// Public, so JsonUtility serializes it together with id and the parameter.
    /// </summary>
    public int cmdID = 505;
    public UpdateCmd_FoldLeaf(int _id, BaseParameter paramterObj) {
        id = _id;
        // Yields null for any argument that is not a UIFoldLeafParameter, after which Execute and
        // Undo cannot read type.
        _paramterObj = paramterObj as UIFoldLeafParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_FoldLeaf) {
            if (_paramterObj.FoldLeaf == null) {
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;
            }
            // Catches a cached leaf whose AttachObject has been cleared and replaces it with the
            // map's entry for TargetID.
            if (_paramterObj.FoldLeaf.AttachObject == null)
            {
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;
            }

            _paramterObj.FoldLeaf.LeftCount = _paramterObj.CurrentData.leftCount;
            _paramterObj.FoldLeaf.RightCount = _paramterObj.CurrentData.rightCount;
            _paramterObj.FoldLeaf.LeafOpenMethod = _paramterObj.CurrentData.leafOpenMethod;
            _paramterObj.FoldLeaf.BarJoinType = _paramterObj.CurrentData.barJoinType;
            _paramterObj.FoldLeaf.ExistJointBar = _paramterObj.CurrentData.existJointBar;
            
            // The canvas receives the whole parameter, not just the leaf, and runs only after all
            // five fields are set, so it sees the complete new state.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().UpdateFoldLeaf(_paramterObj);
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_FoldLeaf) {
            if (_paramterObj.FoldLeaf == null) {
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;
            }
            if (_paramterObj.FoldLeaf.AttachObject == null)
            {
                _paramterObj.FoldLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as FoldLeaf;
            }
            // These are the same five fields as in Execute, now taken from PreData.
            _paramterObj.FoldLeaf.LeftCount = _paramterObj.PreData.leftCount;
            _paramterObj.FoldLeaf.RightCount = _paramterObj.PreData.rightCount;
            _paramterObj.FoldLeaf.LeafOpenMethod = _paramterObj.PreData.leafOpenMethod;
            _paramterObj.FoldLeaf.BarJoinType = _paramterObj.PreData.barJoinType;
            _paramterObj.FoldLeaf.ExistJointBar = _paramterObj.PreData.existJointBar;
            
            // Undo ends with the same canvas call, so applying and reverting share one canvas
            // update path.
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().UpdateFoldLeaf(_paramterObj);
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
        // Returns null; the resolved FoldLeaf can only be reached through the parameter object.
        return null;
    }
}
