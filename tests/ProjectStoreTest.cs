using System.IO;
using Assets.Scripts.Comm;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ProjectStoreTest
    {
        // A project's designs live in the folder getSubDirName names; after the project list is
        // saved and read back as CCMainRoot reads it, the project must still name the same folder (job 7).
        [Fact]
        public void ProjectKeepsItsFolderAcrossSaveAndLoad()
        {
            string dir = Path.Combine(Path.GetTempPath(), "cc-projects-" + System.Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(dir);
            string oldConfig = VirtualCCHelper.ConfigFolderPath;
            try
            {
                VirtualCCHelper.ConfigFolderPath = dir;
                var project = new MCCProjectCategoryInfo { Id = 3, Name = "张三", dateTime = System.DateTime.Now.ToString() };
                VirtualCCHelper.ProjectCategoryInfoData = new MCCProjectCategoryInfoData();
                VirtualCCHelper.ProjectCategoryInfoData.ProjectCategoryInfoList.Add(project);
                VirtualCCHelper.ProjectCategoryInfoData.SyncProjectCategory();

                string saved = File.ReadAllText(dir + VirtualCCHelper.LocalProjectCategoryFileName);
                var loaded = JsonUtility.FromJson<MCCProjectCategoryInfoData>(saved).ProjectCategoryInfoList[0];

                Assert.Equal(project.getSubDirName(), loaded.getSubDirName());
                Assert.Equal(-1, loaded.getSubDirName().IndexOfAny(Path.GetInvalidFileNameChars()));
            }
            finally
            {
                VirtualCCHelper.ProjectCategoryInfoData = null;
                VirtualCCHelper.ConfigFolderPath = oldConfig;
                Directory.Delete(dir, true);
            }
        }
    }
}
