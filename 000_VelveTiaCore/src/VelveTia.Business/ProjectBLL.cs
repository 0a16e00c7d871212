/*
 * Reads projects by ID or name, saves them, and resolves membership in both directions through
 * ProjectUsers subqueries inside the condition string.
 */
using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    /// <summary>
    /// Projects (ProjectInfo) and their members (ProjectUsers).
    /// </summary>
    public static class ProjectBLL
    {
        private static readonly CommonDal _dal = new CommonDal();

        public static ProjectInfoEntity GetProjectByID(string projectId)
        {
            return _dal.GetEntities<ProjectInfoEntity>("ProjectID=?", projectId).FirstOrDefault();
        }

        public static ProjectInfoEntity GetProjectByName(string projectName)
        {
            return _dal.GetEntities<ProjectInfoEntity>("ProjectName=?", projectName).FirstOrDefault();
        }

        public static void SaveProject(ProjectInfoEntity project)
        {
            _dal.SaveEntity(project);
        }

        public static List<UsersEntity> GetUserByProjectID(int projectId)
        {
            // Users are selected by the UserIDs linked to the project in ProjectUsers.
            return _dal.GetEntities<UsersEntity>("UserID IN (SELECT UserID FROM ProjectUsers WHERE ProjectID=?)", projectId);
        }

        public static List<string> GetProjectNamesByUserId(int userId)
        {
            // ORDER BY rides in the condition string so names come back sorted; a user in no
            // project gets an empty list.
            return _dal.GetEntities<ProjectInfoEntity>("ProjectID IN (SELECT ProjectID FROM ProjectUsers WHERE UserID=?) ORDER BY ProjectName", userId)
                .Select(p => p.ProjectName).ToList();
        }
    }
}
