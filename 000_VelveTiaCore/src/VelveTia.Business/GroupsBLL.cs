using System.Collections.Generic;
using System.Linq;
using VelveTia.Dal;
using VelveTia.Entity;
using System;

namespace VelveTia.Business
{
    public static class GroupsBLL
    {
        public static List<GroupsEntity> GetGroups()
        {
            return new CommonDal().GetEntities<GroupsEntity>("");
        }

        /// <summary>
        /// The group named groupName (an imported group's name is its path, e.g. "corp\Sales"), or null.
        /// </summary>
        public static GroupsEntity GetGroupByName(string groupName)
        {
            return new CommonDal().GetEntities<GroupsEntity>("GroupName=? ORDER BY GroupID", groupName).FirstOrDefault();
        }

        /// <summary>
        /// The ID of the group named groupName; a top-level group of the default configuration is added when missing.
        /// </summary>
        public static int SaveGroup(string groupName)
        {
            GroupsEntity group = GetGroupByName(groupName);
            if (group == null)
            {
                group = new GroupsEntity { GroupName = groupName, ConfigID = 1, IsClientAudit = "N", Uda03 = "1" };
                new CommonDal().SaveEntity(group);
            }
            return group.GroupID;
        }

        /// <summary>
        /// Saves one group of an imported hierarchy: named after its path, under parentId, at level (Uda03),
        /// with its directory path (Uda05). Returns its ID.
        /// </summary>
        public static int SaveMultipleGroup(string groupPath, string name, int parentId, int level, int department, string path)
        {
            GroupsEntity group = GetGroupByName(groupPath) ?? new GroupsEntity { GroupName = groupPath, ConfigID = 1, IsClientAudit = "N" };
            group.ParentID = parentId;
            group.Uda03 = level.ToString();
            group.Uda05 = path;
            new CommonDal().SaveEntity(group);
            return group.GroupID;
        }

        /// <summary>
        /// The group that users without a group are imported into.
        /// </summary>
        public static GroupsEntity GetTempGroup()
        {
            return GetGroupByName("TempGroup");
        }


        private static readonly CommonDal _groupsDal = new CommonDal();

        public static GroupsEntity GetGroupByID(int groupId)
        {
            return _groupsDal.GetEntities<GroupsEntity>("GroupID=?", groupId).FirstOrDefault();
        }

        public static void UpdateGroup(GroupsEntity group)
        {
            _groupsDal.SaveEntity(group);
        }
    }
}
