using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SharpUtils;
using QuadeDor.WebAPI;

namespace QuadeDor
{
  internal partial class ImportManager
  {
    /// <summary>
    /// Server employees not linked yet become persons of their imported department, with the level of
    /// their access group, their valid cards and, when sync_photos is on, their photo.
    /// </summary>
    internal async Task ImportEmployees(CancellationToken token)
    {
      var employees = (await _api.EmployeeGetList(token)).Employee ?? new List<EmployeeDetails>();
      foreach (var employee in employees.Where(e => !Core.TokenIndex.Contains<User>(e.Token)))
      {
        // As for departments, an employee whose department or access group was not imported is skipped.
        var department = Core.TokenIndex.Find<Department>(employee.DepartmentToken);
        if (department == null)
          continue;

        string levelId;
        if (employee.AccessGroupInherited)
          levelId = ",";
        else if (_root.AccessGroupAlways != 0 && employee.AccessGroupToken == _root.AccessGroupAlways)
          levelId = "*";
        else if (employee.AccessGroupToken == _root.AccessGroupNever)
          levelId = "-";
        else
        {
          var level = Core.TokenIndex.Find<Level>(employee.AccessGroupToken);
          if (level == null)
            continue;
          levelId = level.Number.ToString();
        }

        var cards = (await _api.CardGetList(new CardGetListRequest { UserToken = employee.Token }, token)).Card
          ?? new List<CardDetails>();
        var parms = new Dictionary<string, object>
        {
          { "name", employee.Name },
          { "level_id", levelId },
          { "post", employee.Post ?? "" },
          { "tabnum", employee.EmployeeNumber ?? "" },
          { "email", employee.Email ?? "" },
          { "card", cards.GetCardNumberParam() },
          { "facility_code", cards.GetFacilityCodeParam() },
          { "tortavik_token", employee.Token }
        };
        // The department is the person's parent object.
        var user = await Core.CreateAsync<User>(department.Id, parms, token);

        if (_root.SyncPhotos && employee.PhotoToken != 0)
        {
          var photo = await _api.ImageGet(new ImageGetRequest { ImageToken = employee.PhotoToken }, token);
          if (!string.IsNullOrEmpty(photo.ImageBase64))
            using (var ms = new MemoryStream(Convert.FromBase64String(photo.ImageBase64)))
            using (var img = Image.FromStream(ms))
              img.Save(Path.Combine(Program.PhotoFolder, user.Id + ".bmp"), ImageFormat.Bmp);
        }
      }
    }
  }
}
