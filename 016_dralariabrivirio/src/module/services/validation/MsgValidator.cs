/*
 * Holds Msg rules only inside named rule sets, so a caller picks which ones to run with
 * IncludeRuleSets. NotRoot rejects the root source type, NotConfiguration and NotAccountManagment
 * reject fixed lists of action names, and IsACR requires an ACR parameter for INIT, DISABLE_OBJ
 * and DELETE.
 */
namespace dralaria.brivirio.module.services.validation;

public class MsgValidator : AbstractValidator<Msg>
{
  public MsgValidator()
  {
    RuleSet("NotRoot", notRootRules);
    RuleSet("NotConfiguration", notConfigurationRules);
    RuleSet("NotAccountManagment", notAccountmanagmentRules);
    RuleSet("IsACR", isACRRules);
  }

  private void notRootRules()
  {
    RuleFor(x => x.SourceType).NotEqual("DRALARIA_ROOT");
  }

  private void notConfigurationRules()
  {
    // CascadeMode.Continue evaluates every NotEqual, but at most one can fail because Action holds
    // a single value.
    RuleFor(x => x.Action).Cascade(CascadeMode.Continue)
      .NotEqual("INIT")
      .NotEqual("DISABLE_OBJ")
      .NotEqual("ENABLE_OBJ")
      .NotEqual("SET_PARAMS")
      .NotEqual("DELETE");
  }

  private void notAccountmanagmentRules()
  {
    RuleFor(x => x.Action).Cascade(CascadeMode.Continue)
      .NotEqual("SETUP_LEVEL")
      .NotEqual("SETUP_DELLEVEL")
      .NotEqual("SETUP_PERSON")
      .NotEqual("SETUP_DELPERSON")
      .NotEqual("USER_REMOVED")
      .NotEqual("SETUP_TIMEZONE")
      .NotEqual("SETUP_DELTIMEZONE")
      .NotEqual("SETUP_HOLIDAY")
      .NotEqual("PERSON_CHANGE_AREA")
      .NotEqual("SETUP_DEPARTMENT")
      .NotEqual("SETUP_DELDEPARTMENT")
      .NotEqual("SETUP_CII")
      .NotEqual("SETUP_DELCII")
      ;
  }

  private void isACRRules()
  {
    // For any other action, this rule set adds no checks.
    When(x => x.Action == "INIT" || x.Action == "DISABLE_OBJ" || x.Action == "DELETE",
      () =>
      {
        RuleFor(x => x).Must(x => x.ContainsParam("ACR"));
      });
  }
}
