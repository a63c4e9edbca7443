/// <summary>
/// Told by ManagerForms and frmCategory when its form is shown or hidden.
/// </summary>
public interface IFormManage {
	void OnFormShow();
	void OnFormHide();
}
