/*
 * Passes a user whose face data can be converted from "zalrifen_faces", and in Ex mode also a user
 * with a suitable photo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BS2Net;

using SharpUtils;

using QuadeDor.zalrifen_run.IntellectObjects;

namespace QuadeDor.zalrifen_run.Utils.AM.UserFilters {
	internal class FaceUserFilter : IUserFilter {
		public bool IsEx { get; private set; }

		public FaceUserFilter(bool isEx) {
			IsEx = isEx;
		}

		public bool IsValid(User user, List<DoorIntellectObject> doorIntelelctObjectList) {
			if (user == null) {
				throw new ArgumentNullException("user");
			}
			if (doorIntelelctObjectList == null) {
				throw new ArgumentNullException("doorIntelelctObjectList");
			}
			// Any exception from AMConverter makes the user fail rather than propagate. In Ex mode
			// the photo check runs first and short-circuits the conversion.
			try {
				if (IsEx) {
					return AMConverter.CheckUserHasSuitablePhoto(user.Id) || (AMConverter.ConvertFaceExs(user.Id, user.ExtendedParams, "zalrifen_faces").Any());
				} else {
					return AMConverter.ConvertFaces(user.ExtendedParams, "zalrifen_faces").Any();
				}
			} catch {
				return false;
			}
		}
	}
}
