/*
 * Reads inspection record items together with their record and their images, and turns them into
 * detail view models for display. Every method follows the same path. An Entity Framework query
 * inner-joins each non-deleted item to its TISP_Record row and left-joins it to its
 * TISP_RecordImage rows. The flat rows are materialized with ToList and then grouped in memory by
 * item ID. Each item becomes one view model whose scalar fields come from its first row and whose
 * image list gathers its image rows. The methods differ only in how items are selected and which
 * record and audit fields they carry over, and none of them writes to the shared DbContext.
 */
using Zentato.Inspection.Model.Entities;
using Zentato.Inspection.Model.ViewModel;
using Zentato.Inspection.Repository.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zentato.Inspection.Repository
{
    public partial class TispRecordItemRepository : RepositoryBase<TISP_RecordItem,Guid>,ITispRecordItemRepository
    {

        /// <summary>
        /// Returns the items that belong to one record: the argument is compared with each item's
        /// C_RecordId, not with the item's own ID. An empty list comes back when the record has no
        /// live items.
        /// </summary>
        public List<TispRecordItemDetailViewModel> GetListByC_ID(Guid C_ID)
        {
            // The group join into temp_RecordImage followed by DefaultIfEmpty is a left join, so
            // an item with no images still yields one row with empty image fields. The join to
            // TISP_Record is inner, so an item whose record row is missing is dropped. An item
            // with three images yields three rows here, which the grouping below folds back into
            // one.
            var list = (from a in DbContext.TISP_RecordItem
                        where a.C_RecordId == C_ID && a.Be_Delete == false
                        join b in DbContext.TISP_Record
                        on a.C_RecordId equals b.C_ID
                        join c in DbContext.TISP_RecordImage
                        on a.C_ID equals c.C_RecordItemId into temp_RecordImage
                        from c in temp_RecordImage.DefaultIfEmpty()
                        select new TispRecordItemWithImageViewModel
                        {
                            // Item and record fields repeat on every row of the same item, and
                            // only the image fields vary from row to row. The image's own
                            // Be_Delete flag is carried along so deleted images can be filtered
                            // out after materializing.
                            C_ID = a.C_ID,
                            C_RecordId = a.C_RecordId,
                            C_RecordCode = b.C_Code,
                            C_ContentCode = a.C_ContentCode,
                            C_SpotContentCode = a.C_SpotContentCode,
                            C_InspectionContent = a.C_InspectionContent,
                            C_Remark = a.C_Remark,
                            C_Status = a.C_Status,
                            C_RecordImageId = c.C_ID,
                            C_ImageURL = c.C_ImageURL,
                            Be_Delete = c.Be_Delete,
                            RecordImageStatus = c.RecordImageStatus,
                            C_AlarmLevel=a.C_AlarmLevel,
                            C_Name=a.C_Name
                        }).ToList();

            // Short-circuits with a fresh empty list, so this method never hands back null.
            if (!list.Any())
                return new List<TispRecordItemDetailViewModel>();

            // Grouping by item ID folds the flat rows back into one view model per item. For
            // example, rows A/img1, A/img2 with Be_Delete true, and B with no image give A an
            // image list holding img1 only and give B an empty list. Rows without an image have a
            // null C_RecordImageId and are skipped, and the Be_Delete != true test keeps images
            // whose flag is false or null. C_RecordId is read into the rows but not copied to the
            // result.
            return list.GroupBy(b => b.C_ID)
                        .Select(g => new TispRecordItemDetailViewModel
                        {
                            C_ID = g.Key,
                            C_RecordCode = g.First().C_RecordCode,
                            C_ContentCode = g.First().C_ContentCode,
                            C_SpotContentCode = g.First().C_SpotContentCode,
                            C_InspectionContent = g.First().C_InspectionContent,
                            C_Remark = g.First().C_Remark,
                            C_Status = g.First().C_Status,
                            C_AlarmLevel=g.First().C_AlarmLevel,
                            C_Name=g.First().C_Name,
                            RecordImageList = g.Where(c => c.C_RecordImageId != null && c.Be_Delete != true).Select(c => new RecordImage
                            {
                                C_RecordImageId = c.C_RecordImageId,
                                C_ImageURL = c.C_ImageURL,
                                RecordImageStatus = c.RecordImageStatus
                            }).ToList()
                        })
                        .ToList();
        }

        /// <summary>
        /// Same shape as GetListByC_ID, but selects the live items whose SpaceId matches, whichever
        /// records they belong to.
        /// </summary>
        public List<TispRecordItemDetailViewModel> GetListBySpaceId(Guid spaceId)
        {
            // Only the where clause differs from the record-based query: the inner join to the
            // record and the left join to images behave the same way.
            var list = (from a in DbContext.TISP_RecordItem
                        where a.SpaceId==spaceId && a.Be_Delete == false
                        join b in DbContext.TISP_Record
                        on a.C_RecordId equals b.C_ID
                        join c in DbContext.TISP_RecordImage
                        on a.C_ID equals c.C_RecordItemId into temp_RecordImage
                        from c in temp_RecordImage.DefaultIfEmpty()
                        select new TispRecordItemWithImageViewModel
                        {
                            // Same projection as GetListByC_ID, so the grouped result carries no
                            // spot, user or date fields.
                            C_ID = a.C_ID,
                            C_RecordId = a.C_RecordId,
                            C_RecordCode = b.C_Code,
                            C_ContentCode = a.C_ContentCode,
                            C_SpotContentCode = a.C_SpotContentCode,
                            C_InspectionContent = a.C_InspectionContent,
                            C_Remark = a.C_Remark,
                            C_Status = a.C_Status,
                            C_RecordImageId = c.C_ID,
                            C_ImageURL = c.C_ImageURL,
                            Be_Delete = c.Be_Delete,
                            RecordImageStatus = c.RecordImageStatus,
                            C_AlarmLevel = a.C_AlarmLevel,
                            C_Name = a.C_Name
                        }).ToList();

            // Returns an empty list rather than null when no item in the space matches.
            if (!list.Any())
                return new List<TispRecordItemDetailViewModel>();

            // Folds rows per item exactly as in GetListByC_ID, and images flagged deleted are left
            // out of RecordImageList.
            return list.GroupBy(b => b.C_ID)
                        .Select(g => new TispRecordItemDetailViewModel
                        {
                            C_ID = g.Key,
                            C_RecordCode = g.First().C_RecordCode,
                            C_ContentCode = g.First().C_ContentCode,
                            C_SpotContentCode = g.First().C_SpotContentCode,
                            C_InspectionContent = g.First().C_InspectionContent,
                            C_Remark = g.First().C_Remark,
                            C_Status = g.First().C_Status,
                            C_AlarmLevel = g.First().C_AlarmLevel,
                            C_Name = g.First().C_Name,
                            RecordImageList = g.Where(c => c.C_RecordImageId != null && c.Be_Delete != true).Select(c => new RecordImage
                            {
                                C_RecordImageId = c.C_RecordImageId,
                                C_ImageURL = c.C_ImageURL,
                                RecordImageStatus = c.RecordImageStatus
                            }).ToList()
                        })
                        .ToList();
        }

        /// <summary>
        /// Selects items either by a single item ID or by the code of their record, with the two
        /// criteria ORed together. It returns null when neither can match (no record with that code
        /// and an empty ID). It returns an empty list when the inputs were usable but found
        /// nothing, so callers must handle both cases.
        /// </summary>
        public List<TispRecordItemDetailViewModel> GetModelByIdOrCode(Guid C_ID, string C_RecordCode)
        {
            // FirstOrDefault takes one record with the given code; if several records share a
            // code, only the one the database returns first is used.
            var tempRecord = DbContext.TISP_Record.FirstOrDefault(r => r.C_Code == C_RecordCode);
            // With an unknown code but a non-empty ID the method continues, and it can still
            // return the single item with that ID.
            if (tempRecord == null && C_ID == Guid.Empty)
                return null;

            // The tempRecord != null test comes before tempRecord.C_ID, so the record branch
            // applies only when the code was found; otherwise only the ID branch can match.
            // Example: a found record with two live items, plus a C_ID naming an item of another
            // record, returns all three items.
            var list = (from a in DbContext.TISP_RecordItem
                        where (a.C_ID == C_ID || tempRecord != null && a.C_RecordId== tempRecord.C_ID) && a.Be_Delete == false
                        join b in DbContext.TISP_Record
                        on a.C_RecordId equals b.C_ID
                        join c in DbContext.TISP_RecordImage
                        on a.C_ID equals c.C_RecordItemId into temp_RecordImage
                        from c in temp_RecordImage.DefaultIfEmpty()
                        select new TispRecordItemWithImageViewModel
                        {
                            // Adds the record's spot name and radio number and the item's creator
                            // name and creation time to the projection; these fields come through
                            // to the result below.
                            C_ID = a.C_ID,
                            C_RecordId = a.C_RecordId,
                            C_RecordCode = b.C_Code,
                            C_ContentCode = a.C_ContentCode,
                            C_SpotContentCode = a.C_SpotContentCode,
                            C_InspectionContent = a.C_InspectionContent,
                            C_Remark = a.C_Remark,
                            C_Status = a.C_Status,
                            C_RecordImageId = c.C_ID,
                            C_ImageURL = c.C_ImageURL,
                            Be_Delete = c.Be_Delete,
                            RecordImageStatus = c.RecordImageStatus,
                            C_AlarmLevel = a.C_AlarmLevel,
                            C_Name = a.C_Name,
                            SpotName=b.C_SpotName,
                            SpotNumber=b.C_RadioNumber,
                            ReportUserName=a.C_CreateName,
                            D_CreateOn=a.D_CreateOn
                        }).ToList();

            // An empty list here means the inputs passed the null check but no live item matched.
            if (!list.Any())
                return new List<TispRecordItemDetailViewModel>();

            // Each item's scalar fields, including SpotName, SpotNumber, ReportUserName and
            // D_CreateOn, are taken from its first row, which works because they repeat on every
            // row of that item.
            return list.GroupBy(b => b.C_ID)
                        .Select(g => new TispRecordItemDetailViewModel
                        {
                            C_ID = g.Key,
                            C_RecordCode = g.First().C_RecordCode,
                            C_ContentCode = g.First().C_ContentCode,
                            C_SpotContentCode = g.First().C_SpotContentCode,
                            C_InspectionContent = g.First().C_InspectionContent,
                            C_Remark = g.First().C_Remark,
                            C_Status = g.First().C_Status,
                            C_AlarmLevel = g.First().C_AlarmLevel,
                            C_Name = g.First().C_Name,
                            SpotName=g.First().SpotName,
                            SpotNumber=g.First().SpotNumber,
                            ReportUserName=g.First().ReportUserName,
                            D_CreateOn=g.First().D_CreateOn,
                            RecordImageList = g.Where(c => c.C_RecordImageId != null && c.Be_Delete != true).Select(c => new RecordImage
                            {
                                C_RecordImageId = c.C_RecordImageId,
                                C_ImageURL = c.C_ImageURL,
                                RecordImageStatus = c.RecordImageStatus
                            }).ToList()
                        })
                        .ToList();
        }

        /// <summary>
        /// Works like GetModelByIdOrCode but can also narrow the items to a set of spot content
        /// codes, and adds the record's area name to each result.
        /// </summary>
        public List<TispRecordItemDetailViewModel> GetModelByIdOrCodeAndContentCode(Guid C_ID, string C_RecordCode, List<string> C_SpotContentCode)
        {
            // Same record lookup and null rule as GetModelByIdOrCode: null only when the code
            // finds no record and C_ID is empty.
            var tempRecord = DbContext.TISP_Record.FirstOrDefault(r => r.C_Code == C_RecordCode);
            if (tempRecord == null && C_ID == Guid.Empty)
                return null;
            // The selection is first built as a composable query so the optional content-code
            // filter can be appended before the joins; nothing runs against the database until the
            // ToList below.
            var query = DbContext.TISP_RecordItem.Where(r => (r.C_ID == C_ID || tempRecord != null && r.C_RecordId == tempRecord.C_ID) && r.Be_Delete == false);
            // A null or empty code list means no narrowing; it does not mean that nothing matches.
            if (C_SpotContentCode != null && C_SpotContentCode.Count > 0)
            {
                // Contains on the in-memory list keeps only items whose C_SpotContentCode is one
                // of the given codes. For example, codes [X, Y] keep items coded X or Y and drop
                // the rest.
                query = query.Where(c => C_SpotContentCode.Contains(c.C_SpotContentCode));
            }
            // The joins start from the filtered query instead of the whole TISP_RecordItem set;
            // the Be_Delete test here repeats the one already in query.
            var list = (from a in query
                        where  a.Be_Delete == false
                        join b in DbContext.TISP_Record
                        on a.C_RecordId equals b.C_ID
                        join c in DbContext.TISP_RecordImage
                        on a.C_ID equals c.C_RecordItemId into temp_RecordImage
                        from c in temp_RecordImage.DefaultIfEmpty()
                        select new TispRecordItemWithImageViewModel
                        {
                            // Adds the record's SpotAreaName to the fields projected by
                            // GetModelByIdOrCode.
                            C_ID = a.C_ID,
                            C_RecordId = a.C_RecordId,
                            C_RecordCode = b.C_Code,
                            C_ContentCode = a.C_ContentCode,
                            C_SpotContentCode = a.C_SpotContentCode,
                            C_InspectionContent = a.C_InspectionContent,
                            C_Remark = a.C_Remark,
                            C_Status = a.C_Status,
                            C_RecordImageId = c.C_ID,
                            C_ImageURL = c.C_ImageURL,
                            Be_Delete = c.Be_Delete,
                            RecordImageStatus = c.RecordImageStatus,
                            C_AlarmLevel = a.C_AlarmLevel,
                            C_Name = a.C_Name,
                            SpotName = b.C_SpotName,
                            SpotNumber = b.C_RadioNumber,
                            ReportUserName = a.C_CreateName,
                            D_CreateOn = a.D_CreateOn,
                            SpotAreaName = b.C_SpotAreaName
                        }).ToList();

            // Returns an empty list when the content-code filter, or the ID and record criteria,
            // leave no live item.
            if (!list.Any())
                return new List<TispRecordItemDetailViewModel>();

            // Grouping matches GetModelByIdOrCode, with SpotAreaName also taken from each item's
            // first row.
            return list.GroupBy(b => b.C_ID)
                        .Select(g => new TispRecordItemDetailViewModel
                        {
                            C_ID = g.Key,
                            C_RecordCode = g.First().C_RecordCode,
                            C_ContentCode = g.First().C_ContentCode,
                            C_SpotContentCode = g.First().C_SpotContentCode,
                            C_InspectionContent = g.First().C_InspectionContent,
                            C_Remark = g.First().C_Remark,
                            C_Status = g.First().C_Status,
                            C_AlarmLevel = g.First().C_AlarmLevel,
                            C_Name = g.First().C_Name,
                            SpotName = g.First().SpotName,
                            SpotNumber = g.First().SpotNumber,
                            ReportUserName = g.First().ReportUserName,
                            D_CreateOn = g.First().D_CreateOn,
                            SpotAreaName = g.First().SpotAreaName,
                            RecordImageList = g.Where(c => c.C_RecordImageId != null && c.Be_Delete != true).Select(c => new RecordImage
                            {
                                C_RecordImageId = c.C_RecordImageId,
                                C_ImageURL = c.C_ImageURL,
                                RecordImageStatus = c.RecordImageStatus
                            }).ToList()
                        })
                        .ToList();
        }

        /// <summary>
        /// Returns a single item with its record context and audit fields. When the ID matches no
        /// live item, it returns a new, empty view model instead of null, so callers have to
        /// inspect the result's fields rather than test for null.
        /// </summary>
        public TispRecordItemDetailViewModel GetModelById(Guid itemId)
        {
            // Filtering on the item's own ID limits the rows to one item: either one row per image
            // or a single row without an image.
            var list = (from a in DbContext.TISP_RecordItem
                        where a.C_ID == itemId && a.Be_Delete == false
                        join b in DbContext.TISP_Record
                        on a.C_RecordId equals b.C_ID
                        join c in DbContext.TISP_RecordImage
                        on a.C_ID equals c.C_RecordItemId into temp_RecordImage
                        from c in temp_RecordImage.DefaultIfEmpty()
                        select new TispRecordItemWithImageViewModel
                        {
                            // Two creator names are projected: ReportUserName comes from the
                            // item's C_CreateName and RecordUserName from the record's
                            // C_CreateName. The audit fields D_LastUpdatedOn, C_CreateBy and
                            // C_LastUpdatedBy appear only in this method.
                            C_ID = a.C_ID,
                            C_RecordId = a.C_RecordId,
                            C_RecordCode = b.C_Code,
                            C_ContentCode = a.C_ContentCode,
                            C_SpotContentCode = a.C_SpotContentCode,
                            C_InspectionContent = a.C_InspectionContent,
                            C_Remark = a.C_Remark,
                            C_Status = a.C_Status,
                            C_RecordImageId = c.C_ID,
                            C_ImageURL = c.C_ImageURL,
                            Be_Delete = c.Be_Delete,
                            RecordImageStatus = c.RecordImageStatus,
                            C_AlarmLevel = a.C_AlarmLevel,
                            C_Name = a.C_Name,
                            D_CreateOn = a.D_CreateOn,
                            D_LastUpdatedOn = a.D_LastUpdatedOn,
                            C_CreateBy=a.C_CreateBy,
                            C_LastUpdatedBy=a.C_LastUpdatedBy,
                            SpotName=b.C_SpotName,
                            SpotNumber=b.C_RadioNumber,
                            ReportUserName = a.C_CreateName,
                            RecordUserName = b.C_CreateName,
                            SpotAreaName = b.C_SpotAreaName
                        }).ToList();

            // Because this check returns early on an empty list, at least one group exists below,
            // so the First call at the end cannot throw.
            if (!list.Any())
                return new TispRecordItemDetailViewModel();

            // Grouping still runs even though one item is expected, so image rows are collected
            // the same way as in the list methods. First then takes the first group, which is the
            // only one when the item ID is unique.
            return list.GroupBy(b => b.C_ID)
                        .Select(g => new TispRecordItemDetailViewModel
                        {
                            C_ID = g.Key,
                            C_RecordCode = g.First().C_RecordCode,
                            C_ContentCode = g.First().C_ContentCode,
                            C_SpotContentCode = g.First().C_SpotContentCode,
                            C_InspectionContent = g.First().C_InspectionContent,
                            C_Remark = g.First().C_Remark,
                            C_Status = g.First().C_Status,
                            C_AlarmLevel = g.First().C_AlarmLevel,
                            C_Name = g.First().C_Name,
                            D_CreateOn = g.First().D_CreateOn,
                            D_LastUpdatedOn = g.First().D_LastUpdatedOn,
                            C_CreateBy = g.First().C_CreateBy,
                            C_LastUpdatedBy = g.First().C_LastUpdatedBy,
                            RecordImageList = g.Where(c => c.C_RecordImageId != null && c.Be_Delete != true).Select(c => new RecordImage
                            {
                                C_RecordImageId = c.C_RecordImageId,
                                C_ImageURL = c.C_ImageURL,
                                RecordImageStatus = c.RecordImageStatus
                            }).ToList(),
                            SpotName=g.First().SpotName,
                            SpotNumber=g.First().SpotNumber,
                            ReportUserName=g.First().ReportUserName,
                            RecordUserName=g.First().RecordUserName,
                            SpotAreaName=g.First().SpotAreaName
                        })
                        .First();
        }

        /// <summary>
        /// Returns alarm details for a chosen subset of one record's items. The record is found by
        /// code, and null is returned when there is none. Otherwise it returns only the items whose
        /// ID is in C_Id, whose alarm level matches and which are not deleted. They come back as
        /// TispRecordItemAlarmDetailViewModel entries that add SpotPosition.
        /// </summary>
        public List<TispRecordItemAlarmDetailViewModel> GetRecordIdBycIdListAndParams( List<Guid> C_Id,int alarmLevel, string recordCode)
        {
            // Unlike the ID-or-code lookups, the record code is required here, and the item IDs
            // alone are never used as a fallback.
            var tempRecord = DbContext.TISP_Record.FirstOrDefault(r => r.C_Code == recordCode);
            if (tempRecord == null)
                return null;
            // C_AlarmLevel is compared as a string, so the integer is converted first: alarmLevel
            // 2 matches only items whose level is the text 2. An empty C_Id list matches nothing
            // and yields an empty list.
            var list = (from a in DbContext.TISP_RecordItem
                        where (a.C_RecordId == tempRecord.C_ID) && C_Id.Contains(a.C_ID)
                        && a.C_AlarmLevel == alarmLevel.ToString() && a.Be_Delete == false
                        join b in DbContext.TISP_Record
                        on a.C_RecordId equals b.C_ID
                        join c in DbContext.TISP_RecordImage
                        on a.C_ID equals c.C_RecordItemId into temp_RecordImage
                        from c in temp_RecordImage.DefaultIfEmpty()
                        select new TispRecordItemWithImageViewModel
                        {
                            // Projects both SpotAreaName and SpotPosition from the record;
                            // SpotPosition is copied into the alarm view model below, while
                            // SpotAreaName is not.
                            C_ID = a.C_ID,
                            C_RecordId = a.C_RecordId,
                            C_RecordCode = b.C_Code,
                            C_ContentCode = a.C_ContentCode,
                            C_SpotContentCode = a.C_SpotContentCode,
                            C_InspectionContent = a.C_InspectionContent,
                            C_Remark = a.C_Remark,
                            C_Status = a.C_Status,
                            C_RecordImageId = c.C_ID,
                            C_ImageURL = c.C_ImageURL,
                            Be_Delete = c.Be_Delete,
                            RecordImageStatus = c.RecordImageStatus,
                            C_AlarmLevel = a.C_AlarmLevel,
                            C_Name = a.C_Name,
                            SpotName = b.C_SpotName,
                            SpotNumber = b.C_RadioNumber,
                            SpotAreaName=b.C_SpotAreaName,
                            SpotPosition=b.C_SpotPosition,
                            ReportUserName = a.C_CreateName,
                            D_CreateOn = a.D_CreateOn
                        }).ToList();

            // An empty list means the record exists but none of the listed live items have that
            // alarm level.
            if (!list.Any())
                return new List<TispRecordItemAlarmDetailViewModel>();

            // Folds rows per item as elsewhere: each result carries its item's non-deleted images
            // and the first row's scalar fields, including SpotPosition and D_CreateOn.
            return list.GroupBy(b => b.C_ID)
                        .Select(g => new TispRecordItemAlarmDetailViewModel
                        {
                            C_ID = g.Key,
                            C_RecordCode = g.First().C_RecordCode,
                            SpotName = g.First().SpotName,
                            C_ContentCode = g.First().C_ContentCode,
                            C_SpotContentCode = g.First().C_SpotContentCode,
                            C_InspectionContent = g.First().C_InspectionContent,
                            C_Remark = g.First().C_Remark,
                            C_Status = g.First().C_Status,
                            C_AlarmLevel = g.First().C_AlarmLevel,
                            C_Name = g.First().C_Name,
                            SpotNumber = g.First().SpotNumber,
                            SpotPosition = g.First().SpotPosition,
                            ReportUserName = g.First().ReportUserName,
                            RecordImageList = g.Where(c => c.C_RecordImageId != null && c.Be_Delete != true).Select(c => new RecordImage
                            {
                                C_RecordImageId = c.C_RecordImageId,
                                C_ImageURL = c.C_ImageURL,
                                RecordImageStatus = c.RecordImageStatus
                            }).ToList(),
                            D_CreateOn = g.First().D_CreateOn
                        })
                        .ToList();
        }
    }
}
