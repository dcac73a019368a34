/*
 * Applies and reverts an edit to a leaf-in-leaf element: its inner open method, open way, angle
 * and frame join type. Execute copies these from CurrentData and Undo copies them from PreData,
 * each ending with ReCal. The command acts only when the parameter's type is
 * CommandType.Update_GlassLeafInLeaf. It fetches the target from VirtualCCHelper.ReleationMap by
 * TargetID when the cached LeafInLeaf is null or detached.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_LeafInLeaf : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UILeafInLeafParameter _paramterObj;
    /// <summary>
    /// Public, so JsonUtility writes it into the saved string along with id and the parameter.
    /// </summary>
    public int cmdID = 515;
    public UpdateCmd_LeafInLeaf(int _id, BaseParameter paramterObj) {
        id = _id;
        // Null for any argument that is not a UILeafInLeafParameter.
        _paramterObj = paramterObj as UILeafInLeafParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_GlassLeafInLeaf) {
            if (_paramterObj.LeafInLeaf == null) {
                _paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
            }
            // A cached leaf whose AttachObject was cleared is replaced by the map's current entry
            // for the same id.
            if (_paramterObj.LeafInLeaf.AttachObject == null) {
                _paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
            }
            // The four snapshot fields map one to one onto the target, and ReCal runs once after
            // all of them.
            _paramterObj.LeafInLeaf.LeafInLeafOpenMethod = _paramterObj.CurrentData._leafInLeafOpenMethod;
            _paramterObj.LeafInLeaf.LeafOpenWay = _paramterObj.CurrentData._leafOpenWay;
            _paramterObj.LeafInLeaf.Angle = _paramterObj.CurrentData._angle;
            _paramterObj.LeafInLeaf._frameJoinType = _paramterObj.CurrentData._frameJoinType;
            _paramterObj.LeafInLeaf.ReCal();
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_GlassLeafInLeaf) {
            if (_paramterObj.LeafInLeaf == null) {
                _paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
            }
            if (_paramterObj.LeafInLeaf.AttachObject == null)
            {
                _paramterObj.LeafInLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as LeafInLeaf;
            }
            // Undo mirrors Execute field for field, so applying both restores the PreData values.
            _paramterObj.LeafInLeaf.LeafInLeafOpenMethod = _paramterObj.PreData._leafInLeafOpenMethod;
            _paramterObj.LeafInLeaf.LeafOpenWay = _paramterObj.PreData._leafOpenWay;
            _paramterObj.LeafInLeaf.Angle = _paramterObj.PreData._angle;
            _paramterObj.LeafInLeaf._frameJoinType = _paramterObj.PreData._frameJoinType;
            _paramterObj.LeafInLeaf.ReCal();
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
        // Returns null instead of the resolved LeafInLeaf.
        return null;
    }
}
