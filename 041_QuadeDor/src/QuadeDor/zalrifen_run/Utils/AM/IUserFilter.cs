/*
 * A predicate contract: IsValid tells whether a User passes, given a list of door objects.
 */
using System.Collections.Generic;
using QuadeDor.zalrifen_run.IntellectObjects;
using SharpUtils;

namespace QuadeDor.zalrifen_run.Utils.AM
{
    internal interface IUserFilter
    {
        bool IsValid(
            User user,
            List<DoorIntellectObject> doorIntelelctObjectList
        );
    }
}
