/*
 * Holds two plain records of string and int get/set properties, each with a public parameterless
 * constructor. RegisterData is nested by the response classes in SpaceModel, and cc_design_mobile
 * stands alone.
 */
namespace Assets.Scripts.Comm
{
    /// <summary>
    /// 注册审批四维数据
    /// </summary>
    public class RegisterData
    {
        public RegisterData()
        { }

        public string id { get; set; }

        public string wincc_url { get; set; }

        public string wincc_path { get; set; }

        public string domain_id { get; set; }
    }

    public class cc_design_mobile
    {
        public cc_design_mobile()
        {

        }
        public int id { get; set; }
        public int user_id { get; set; }

        public string user_name { get; set; }

        public string design_name { get; set; }
    }

}
