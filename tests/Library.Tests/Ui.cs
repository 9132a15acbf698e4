using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Reaches a form's private members, sends mouse and key events to controls as Windows Forms
/// does, and answers the dialogs a job opens.
/// </summary>
public delegate void FormAnswer(Form form);

public class Ui
{
    private const BindingFlags All=BindingFlags.Instance|BindingFlags.NonPublic|BindingFlags.Public;
    private object owner;
    private Queue answers=new Queue();
    private Timer timer=new Timer();
    private Form pendingDialog;
    private object pendingAnswer;
    /// <summary>
    /// The type names of the dialogs answered, in order.
    /// </summary>
    public ArrayList Answered=new ArrayList();

    public Ui(object dialogsOwner)
    {
        owner=dialogsOwner;
        timer.Interval=50;
        timer.Tick+=new EventHandler(timer_Tick);
        timer.Start();
    }

    /// <summary>
    /// Answers for the next dialogs: a DialogResult closes a message box with it; a string is
    /// typed into a file dialog's name box or the form's text box, then accepted; a Color or Font
    /// is picked in the owner's colour or font dialog; a FormAnswer does its own.
    /// </summary>
    public void Answer(params object[] items)
    {
        foreach(object item in items) answers.Enqueue(item);
    }

    private void timer_Tick(object sender,EventArgs e)
    {
        if(answers.Count==0) return;
        Form dialog=null;
        foreach(Form form in Application.OpenForms)
            if(form.Modal && form.Visible) dialog=form;
        if(dialog==null || pendingDialog!=null) return;
        pendingDialog=dialog;
        pendingAnswer=answers.Dequeue();
        // Answered from a timer of its own, so that this one still answers a dialog that the
        // answer opens.
        Timer answerTimer=new Timer();
        answerTimer.Interval=1;
        answerTimer.Tick+=new EventHandler(answerTimer_Tick);
        answerTimer.Start();
    }

    private void answerTimer_Tick(object sender,EventArgs e)
    {
        ((Timer)sender).Dispose();
        Form dialog=pendingDialog;
        object answer=pendingAnswer;
        pendingDialog=null;
        CommonDialog common=FindCommonDialog(dialog);
        Answered.Add(common!=null?common.GetType().Name:dialog.GetType().Name);
        if(answer is DialogResult) dialog.DialogResult=(DialogResult)answer;
        else if(answer is FormAnswer) ((FormAnswer)answer)(dialog);
        else if(common is FileDialog)
        {
            ((ComboBox)Get(common,"fileNameComboBox")).Text=(string)answer;
            typeof(FileDialog).GetMethod("OnClickOpenSaveButton",All).Invoke(common,new object[]{null,EventArgs.Empty});
        }
        else if(common is ColorDialog)
        {
            ((Panel)Get(common,"selectedColorPanel")).BackColor=(Color)answer;
            dialog.DialogResult=DialogResult.OK;
        }
        else if(common is FontDialog)
        {
            ((FontDialog)common).Font=(Font)answer;
            dialog.DialogResult=DialogResult.OK;
        }
        else
        {
            foreach(Control control in dialog.Controls)
                if(control is TextBox && !((TextBox)control).ReadOnly) control.Text=(string)answer;
            ((Button)dialog.AcceptButton).PerformClick();
        }
    }

    private CommonDialog FindCommonDialog(Form dialog)
    {
        foreach(FieldInfo field in owner.GetType().GetFields(All))
        {
            CommonDialog common=field.GetValue(owner) as CommonDialog;
            if(common!=null && Get(common,"form")==dialog) return common;
        }
        return null;
    }

    public void Dispose()
    {
        timer.Stop();
        timer.Dispose();
    }

    //----Reflection----
    public static object Get(object target,string name)
    {
        Type type=target.GetType();
        while(type.GetField(name,All)==null) type=type.BaseType;
        return type.GetField(name,All).GetValue(target);
    }

    public static object Call(object target,string name,params object[] args)
    {
        Type type=target.GetType();
        while(type.GetMethod(name,All)==null) type=type.BaseType;
        return type.GetMethod(name,All).Invoke(target,args);
    }

    //----Mouse and keys----
    public static void Mouse(Control control,string name,int x,int y,int clicks)
    {
        Call(control,name,new MouseEventArgs(MouseButtons.Left,clicks,x,y,0));
    }

    public static void Click(Control control,int x,int y)
    {
        Mouse(control,"OnMouseDown",x,y,1);
        Mouse(control,"OnMouseUp",x,y,1);
        Call(control,"OnClick",EventArgs.Empty);
    }

    public static void DoubleClick(Control control,int x,int y)
    {
        Click(control,x,y);
        Mouse(control,"OnMouseDown",x,y,2);
        Mouse(control,"OnMouseUp",x,y,2);
    }

    public static void Drag(Control control,int x1,int y1,int x2,int y2)
    {
        Mouse(control,"OnMouseDown",x1,y1,1);
        Mouse(control,"OnMouseMove",(x1+x2)/2,(y1+y2)/2,0);
        Mouse(control,"OnMouseMove",x2,y2,0);
        Mouse(control,"OnMouseUp",x2,y2,1);
        Call(control,"OnClick",EventArgs.Empty);
    }

    public static void Enter(Control control)
    {
        Call(control,"OnKeyDown",new KeyEventArgs(Keys.Enter));
    }

    /// <summary>
    /// Holds Ctrl down, or lets it go, in the keyboard state that Control.ModifierKeys reads.
    /// </summary>
    public static void SetControlKey(bool isDown)
    {
        Type x11=typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11");
        object keyboard=x11.GetField("Keyboard",BindingFlags.Static|BindingFlags.NonPublic).GetValue(null);
        ((byte[])Get(keyboard,"key_state_table"))[(int)Keys.ControlKey]=(byte)(isDown?0x80:0);
    }
}
