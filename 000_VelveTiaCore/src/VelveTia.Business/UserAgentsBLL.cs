/*
 * Turns an agent's UserAgents rows into the matching user entities, one UsersBLL lookup per row.
 */
using System.Collections.Generic;
using VelveTia.Dal;
using VelveTia.Entity;

namespace VelveTia.Business
{
    public static class UserAgentsBLL
    {
        /// <summary>
        /// The users whose jobs this agent may release (UserAgents rows with AgentUserID = agentUserId).
        /// </summary>
        public static List<UsersEntity> GetUsersEntitiesWithAgentsByAgentUserId(int agentUserId)
        {
            List<UsersEntity> users = new List<UsersEntity>();
            foreach (UserAgentsEntity agent in new CommonDal().GetEntities<UserAgentsEntity>("AgentUserID=?", agentUserId))
            {
                UsersEntity user = UsersBLL.GetUserByID(agent.UserID);
                // Rows whose user no longer exists are skipped, so the list can be shorter than
                // the rows.
                if (user != null)
                {
                    users.Add(user);
                }
            }
            return users;
        }
    }
}
