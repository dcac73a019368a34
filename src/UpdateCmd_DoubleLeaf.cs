/*
 * Applies and reverts an edit to a double leaf. Execute copies the open method, angle and frame
 * join type from CurrentData onto the target, and Undo copies them from PreData. Both finish with
 * ReCal. The target is fetched from VirtualCCHelper.ReleationMap by TargetID whenever the cached
 * DoubleLeaf is null or its AttachObject is null, and the result stays cached on the parameter.
 */
using UnityEngine;
using Assets.Scripts.Comm;
using Assets.Scripts.Interface;

class UpdateCmd_DoubleLeaf : ICmd {
    [SerializeField]//实现序列化
    private int id;
    [SerializeField]
    private UIDoubleLeafParameter _paramterObj;
    /// <summary>
    /// Public, so JsonUtility writes it into the saved string along with id and the parameter.
    /// </summary>
    public int cmdID = 503;
    /// <summary>
    /// Any parameter of another type makes the as cast yield null.
    /// </summary>
    public UpdateCmd_DoubleLeaf(int _id, BaseParameter paramterObj) {
        id = _id;
        _paramterObj = paramterObj as UIDoubleLeafParameter;
    }

    public void Execute() {
        //这里去进行真正的赋值变更操作，具体变更什么要看2个参数类和virtualcchelper类的实现了
        if (_paramterObj.type == CommandType.Update_DoubleLeaf) {
            if (_paramterObj.DoubleLeaf == null) {
                _paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
            }
            // A cached leaf whose AttachObject has been cleared is swapped for the entry the map
            // now holds under the same id.
            if (_paramterObj.DoubleLeaf.AttachObject == null) {
                _paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
            }
            // The snapshot field _leafOpenMethod goes into _OpenMethod and _frameJoinType goes
            // into BarJoinType; ReCal runs after all three writes.
            _paramterObj.DoubleLeaf._OpenMethod = _paramterObj.CurrentData._leafOpenMethod;
            _paramterObj.DoubleLeaf._angle = _paramterObj.CurrentData._angle;
            _paramterObj.DoubleLeaf.BarJoinType = _paramterObj.CurrentData._frameJoinType;
            _paramterObj.DoubleLeaf.ReCal();
        }
    }
    public void Undo() {
        //撤销执行这个操作，将值设置为执行前的数据以达到撤销效果
        if (_paramterObj.type == CommandType.Update_DoubleLeaf) {
            if (_paramterObj.DoubleLeaf == null) {
                _paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
            }
            if (_paramterObj.DoubleLeaf.AttachObject == null)
            {
                _paramterObj.DoubleLeaf = VirtualCCHelper.ReleationMap[_paramterObj.TargetID] as DoubleLeaf;
            }
            // These are the same three fields as in Execute, taken from PreData, so Execute
            // followed by Undo restores them.
            _paramterObj.DoubleLeaf._OpenMethod = _paramterObj.PreData._leafOpenMethod;
            _paramterObj.DoubleLeaf._angle = _paramterObj.PreData._angle;
            _paramterObj.DoubleLeaf.BarJoinType = _paramterObj.PreData._frameJoinType;
            _paramterObj.DoubleLeaf.ReCal();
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
        // Returns null rather than the resolved DoubleLeaf.
        return null;
    }
}
