/*
 * Mailbox contents: the posts, the not-read counts per post type, and flags for whether reward,
 * paid and message posts exist. The packet constructor fills them from Receive_Post_List, while
 * postTypeCountList is only created empty here.
 */
using System.Collections.Generic;
using MMO;

public class RES_PostDataContainer : RES_BASEEntity
{
    public bool nExistReward;
    public bool nExistPaid;
    public bool nExistMessage;

    public List<RES_PostEntity> postList = new List<RES_PostEntity>();
    public List<RES_PostTypeCountEntity> postTypeCountList = new List<RES_PostTypeCountEntity>();
    public List<RES_PostTypeCountEntity> postTypeNotReadCountList = new List<RES_PostTypeCountEntity>();

    public RES_PostDataContainer() { }

    public RES_PostDataContainer(Receive_Post_List mmo_post_list_)
    {
        // A null packet leaves every list empty and every flag false instead of throwing.
        if (mmo_post_list_ == null)
            return;

        for (int i = 0; i < mmo_post_list_.listPost.Count; i++)
            postList.Add(new RES_PostEntity(mmo_post_list_.listPost[i]));

        for (int i = 0; i < mmo_post_list_.lstNewPost.Count; i++)
            postTypeNotReadCountList.Add(new RES_PostTypeCountEntity(mmo_post_list_.lstNewPost[i]));

        nExistReward = mmo_post_list_.nExistReward;
        nExistPaid = mmo_post_list_.nExistPaid;
        nExistMessage = mmo_post_list_.nExistMessage;
    }

}
