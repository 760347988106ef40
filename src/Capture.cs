/*
 * Drives a six-page photo flow in which each SetPXtoPY call slides one UIPage out and another in,
 * sets the guide texts from textData by page index, and flags both pages busy in Active_P. No page
 * transition runs while any flag is set, and ClearActive clears one flag. The photo path from
 * Phone_Camera is kept in Photoname. Going to page 5 textures two meshes with that photo and
 * shapes one of them from the wire-frame handles. GoMenu renders PhotoCamera to a "_B" image
 * before fading to the menu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
public class Capture : MonoBehaviour
{
    public Fade fade;
    public Text Guide_text;
    public Text Guide_mes;
    public UIPage Page_1;
    public UIPage Page_2;
    public UIPage Page_3;
    public UIPage Page_4;
    public UIPage Page_5;
    public UIPage Page_6;
    public GameObject Camera_View;
    public GameObject Target_Mesh;
    public GameObject Bit_Base;
    public Mesh_Maker Mesh_Maker;
    public TextData textData;
    public Phone_Camera Phone_Camera;
    public Use_Frame_Data Use_Frame_Data;
    public RenderTexture rt;
    public Camera MainCamera;
    public Camera PhotoCamera;
    public Aspect_Keeper Aspect_Keeper;
    public Material Photo_mat;
    public Mesh_Maker_Base Mesh_Maker_Base;
    public Material test_mat;
    public RawImage CameraImage;
    public Texture texture;
    /// <summary>
    /// STOP stays true until the scene's fade-in ends, and it gates only SetP1toP2, BackMenu and
    /// GoMenu.
    /// </summary>
    private bool STOP = true;
    private int Use_Frame = 1;
    /// <summary>
    /// One busy flag per page, at the page number minus one.
    /// </summary>
    private bool[] Active_P = new bool[6];
    bool END = false;
    string Photoname;

    public GameObject[] Wire_Frames;
    /// <summary>
    /// When PC is true, no photo is loaded and test_mat replaces the photo material.
    /// </summary>
    private bool PC = false;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        if(END){
            return;
        }
        if(STOP){
			// GetState turns false once the fade-in has finished, which unlocks input.
			if(!fade.GetState()){
				STOP  = false;
				return;
			}
            return ;
        }
    }

    //画面切り替え

    public bool SetP1toP2()
    {
        // Only this transition also waits on STOP and END; the others check just the page flags.
        if(Check_Active() || STOP || END)return false;

        if(!PC){
            // The returned prefix is reused with "_A.jpg" to load, texture and later delete the
            // photo.
            Photoname = Phone_Camera.Save_A();
            SetPhoto(Photoname);
        }

        Page_1.Set_OUT();
        Page_2.Set_IN();
        // Both the leaving and the entering page are flagged, so no other transition starts until
        // both have been cleared through ClearActive.
        Active_P[0] = true;
        Active_P[1] = true;
        Guide_text.text = textData.GetTop(1);
        Guide_mes.text = textData.Getmes(1);
        return true;
    }

    public bool SetP2toP1()
    {
        if(Check_Active())return false;

        Page_2.Set_OUT();
        Page_1.Set_IN();
        Active_P[0] = true;
        Active_P[1] = true;
        Guide_text.text = textData.GetTop(0);
        Guide_mes.text = textData.Getmes(0);
        // Returning to page 1 deletes the "_A" photo.
        Clear_A();
        return true;
    }

    public void SetP2toP3()
    {
        if(Check_Active())return;

        Page_2.Set_OUT();
        Page_3.Set_IN();
        Active_P[1] = true;
        Active_P[2] = true;
        Guide_text.text = textData.GetTop(2);
        Guide_mes.text = textData.Getmes(2);
    }

    public bool SetP3toP1()
    {

        if(Check_Active())return false;

        Phone_Camera.SetCameraImage();

        Page_3.Set_OUT();
        Page_1.Set_IN();
        Active_P[0] = true;
        Active_P[2] = true;
        Guide_text.text = textData.GetTop(0);
        Guide_mes.text = textData.Getmes(0);
        Clear_A();
        return true;
    }

    public void SetP3toP4()
    {
        if(Check_Active())return;
        Use_Frame_Data.Set_Data();

        Page_3.Set_OUT();
        Page_4.Set_IN();
        Active_P[2] = true;
        Active_P[3] = true;
        Guide_text.text = textData.GetTop(3);
        Guide_mes.text = textData.Getmes(3);
    }

    public void SetP4toP3()
    {
        if (Check_Active()) return;

        Page_4.Set_OUT();
        Page_3.Set_IN();
        Active_P[3] = true;
        Active_P[2] = true;
        Guide_text.text = textData.GetTop(2);
        Guide_mes.text = textData.Getmes(2);
    }

    public void SetP4toP5()
    {
        if (Check_Active()) return;

        Vector3[] temporary_list = new Vector3[8];

        for(int i  = 0 ;  i < 8 ; i++){
            // The local positions of the eight wire-frame handles become the mesh pin points, so
            // Wire_Frames needs at least eight entries.
            temporary_list[i] = Wire_Frames[i].GetComponent<RectTransform>().localPosition;
        }

        if(!PC){
            // Make_Material loads the "_A" photo into Photo_mat, and both mesh makers then share
            // that one material.
            Make_Material(Photoname);
            Mesh_Maker.Set_Material(Photo_mat);
        }else{
            Mesh_Maker.Set_Material(test_mat);
        }
        Mesh_Maker.Set_PinPoints(temporary_list);

        if(!PC){
            Mesh_Maker_Base.Set_Material(Photo_mat);
        }else{
            Mesh_Maker_Base.Set_Material(test_mat);
        }

        // Both meshes are rebuilt only after their materials and pins are set.
        Mesh_Maker.MeshUpdate();
        Mesh_Maker_Base.MeshUpdate();
        
        Camera_View.SetActive(false);
        Target_Mesh.SetActive(true);
        Page_4.Set_OUT();
        Page_5.Set_IN();
        Active_P[3] = true;
        Active_P[4] = true;
        Guide_text.text = textData.GetTop(4);
        Guide_mes.text = textData.Getmes(4);
    }

    public void SetP5toP3()
    {
        if (Check_Active()) return;

        Camera_View.SetActive(true);
        Target_Mesh.SetActive(false);
        Mesh_Maker.bit_break();

        Page_5.Set_OUT();
        Page_3.Set_IN();
        Active_P[4] = true;
        Active_P[2] = true;
        Guide_text.text = textData.GetTop(2);
        Guide_mes.text = textData.Getmes(2);
    }

    public void SetP5toP6()
    {
        if (Check_Active()) return;

        Bit_Base.SetActive(false);
        Page_5.Set_OUT();
        Page_6.Set_IN();
        Active_P[4] = true;
        Active_P[5] = true;
        Guide_text.text = textData.GetTop(5);
        Guide_mes.text = textData.Getmes(5);
    }

    public void SetP6toP5()
    {
        if (Check_Active()) return;

        Bit_Base.SetActive(true);
        Page_6.Set_OUT();
        Page_5.Set_IN();
        Active_P[4] = true;
        Active_P[5] = true;
        Guide_text.text = textData.GetTop(4);
        Guide_mes.text = textData.Getmes(4);
    }
    bool Check_Active(){
        return Active_P[0] || Active_P[1] || Active_P[2] || Active_P[3] || Active_P[4] || Active_P[5] ;
    }

    public void ClearActive(int num){
        // num is 1-based: ClearActive(1) clears index 0, and 0 or anything above 6 throws.
        Active_P[num-1] = false;
    }

    public void Set_Use_Frame(int n){
        Use_Frame = n;
    }


    Material Make_Material(string path){
        WWW www = new WWW("file://"+path+"_A.jpg");
        // Waits in place until the file read completes.
        do{}while(!www.isDone);
        
        Texture T = www.texture;
        www.Dispose();
		
		// This writes into the shared serialized material, not a copy, so every user of Photo_mat
		// shows the new texture. The texture it replaces, the last photo's, is freed.
		Destroy(Photo_mat.mainTexture);
		Photo_mat.SetTexture("_MainTex", T);

        return Photo_mat;
    }


    public void BackMenu()
    {
        // END makes repeat presses do nothing, so only one fade starts.
        if(STOP || END) return;
        fade.Fade_Start("Menu");
        END = true;
    }

    public void GoMenu()
    {
        if(STOP || END) return;

        // The photo is saved before the fade begins, while this scene is still drawn.
        Save_Photo();
        fade.Fade_Start("Menu");
        END = true;
    }

    void SetPhoto(string path){
        WWW www = new WWW("file://"+path+"_A.jpg");
        do{}while(!www.isDone);
        
        CameraImage.texture = www.texture;
        www.Dispose();
        Phone_Camera.SetReverse(false);
    }

    public void Save_Photo()
    {
        Texture2D texture = new Texture2D(1080, 1240, TextureFormat.RGB24, false);

		// The main camera is switched off and the photo camera rendered once with the aspect
		// viewport reapplied.
		MainCamera.enabled = false;
		PhotoCamera.enabled = true;

		Aspect_Keeper.Apply();

		PhotoCamera.Render();

        // Reads a 1240-pixel band centred vertically: on a 1920-high screen H_half is 960, so the
        // band starts at y 340.
        int H_half = Screen.height/2;
		texture.ReadPixels(new Rect(0, H_half-620, 1080, 1240), 0, 0);
		texture.Apply();
		byte[] bytes = texture.EncodeToJPG();
		Destroy(texture);

		PhotoCamera.enabled = false;
		MainCamera.enabled = true;

		// The result is written beside the "_A" file with the suffix "_B".
		File.WriteAllBytes( Photoname+"_B.jpg" , bytes);
    }

    void Clear_A()
    {
        File.Delete(Photoname + "_A.jpg");
    }
}
