/*
 * Replaces the circle and rectangle hole lists of one Glass and later puts the old ones back.
 * Execute fetches the glass from VirtualCCHelper.ReleationMap when needed, keeps the glass's
 * current lists in this command, installs the parameter's lists and recalculates. Undo installs
 * the kept lists the same way. Each run clears the parameter's hole variables on the root
 * DesignCanvas before the lists change and re-adds them after ReCal. Undo depends on Execute
 * having run first on the same instance.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Comm;

class UpdateCmd_Glass : ICmd
{
    [SerializeField]
    int id;
    [SerializeField]
    UIGlassParameter _paramterObj;

    public int cmdID = 520;
    // The glass's hole lists from before Execute, which Undo puts back.
    List<CircleHole> _circleHoleListPre;
    List<RectangleHole> _rectHoleListPre;

    public UpdateCmd_Glass(int _id, BaseParameter paramterObj)
    {
        id = _id;
        // A parameter of another type leaves this field null, and the other methods dereference it
        // without a check.
        _paramterObj = paramterObj as UIGlassParameter;
    }

    public void Execute()
    {
        if (_paramterObj.type == CommandType.Update_Glass)
        {
            UIGlassParameter glassParamter = _paramterObj;
            if (glassParamter.Glass == null)
            {
                glassParamter.Glass = VirtualCCHelper.ReleationMap[glassParamter.TargetID] as Glass;
            }
            if (glassParamter.Glass.AttachObject == null)
            {
                glassParamter.Glass = VirtualCCHelper.ReleationMap[glassParamter.TargetID] as Glass;
            }

            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanGlassHoleVariable(glassParamter);
            // Only references are kept, so later changes made to these list objects show up in
            // what Undo restores.
            _circleHoleListPre = glassParamter.Glass.CircleHoleList;
            _rectHoleListPre = glassParamter.Glass.RectHoleList;
            glassParamter.Glass.CircleHoleList = glassParamter.CircleHoleList;
            glassParamter.Glass.RectHoleList = glassParamter.RectHoleList;
            glassParamter.Glass.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddGlassHoleVariable(glassParamter);
        }
    }
    /// <summary>
    /// Runs the same steps as Execute with the glass's hole lists from before Execute.
    /// </summary>
    public void Undo()
    {

        if (_paramterObj.type == CommandType.Update_Glass)
        {
            UIGlassParameter glassParamter = _paramterObj;
            if (glassParamter.Glass == null)
            {
                glassParamter.Glass = VirtualCCHelper.ReleationMap[glassParamter.TargetID] as Glass;
            }
            if (glassParamter.Glass.AttachObject == null)
            {
                glassParamter.Glass = VirtualCCHelper.ReleationMap[glassParamter.TargetID] as Glass;
            }
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().CleanGlassHoleVariable(glassParamter);
            // If Execute never ran on this instance, the kept fields are still null and null is
            // installed here.
            glassParamter.Glass.CircleHoleList = _circleHoleListPre;
            glassParamter.Glass.RectHoleList = _rectHoleListPre;
            glassParamter.Glass.ReCal();
            VirtualCCHelper.RootGroupObject.GetComponent<DesignCanvas>().AddGlassHoleVariable(glassParamter);

        }
    }

    /// <summary>
    /// The kept hole lists are private and lack SerializeField, so JsonUtility leaves them out of
    /// this JSON.
    /// </summary>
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

    public virtual Assets.Scripts.Interface.CCBase GetCCBase()
    {
        return _paramterObj.Glass;
    }
}
