using System.Collections;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

//3. Script que se encarga de escribir el nuevo Level, es decir en linea 38, por cada indice en el gameobject text, data = el mapa dibujado
public class ReadJson : MonoBehaviour
{
     //VARIABLES

     //Variable con la que nos vamos a referir al json directamente, sin tener que nombrar algo a algo
     string jsonString;
     //La data de json se guarda en itemData
     JsonData itemData;

     //Referenciamos un array donde vamos a guardar ese string convertido en integer
     public string[] items;

    /// <summary>
    /// Set in Awake, so the last ReadJson to wake is the one reached through this property.
    /// </summary>
    public static ReadJson RJsonInstance { get; set; }

     //Referenciamos la URL en la que copiamos en host (pusimos una copia de este en el script insertLevel.php)

     public string InsertLevelURL = "https://levels.example/insertLevel.php";
     //Esta variable guarda la url a la que nos vamos a comunicar mediante la funcion GetDataValue
     public string LoadLevelURL = "https://levels.example/itemsData.php";

     /// <summary>
     /// Holds the last level text from GetDataValue, or empty after a failed request. It keeps the
     /// old value until a new request finishes.
     /// </summary>
     public string LevelFromPHP;
     private void Awake() 
     {
          RJsonInstance = this;     
     }

     public void initWWWRequestValues()
     {

     }

     //Inicia la leeda del json
     IEnumerator Start ()
     {
          //guarda en formato de string (transformado desde JSON) lo que se encuentre en el archivo
          jsonString = Resources.Load<TextAsset> ("ItemsJson").text;
          // Yielding a plain string only waits one frame, so itemData is parsed on the next frame.
          yield return jsonString;//una coroutine que hace que se guarde el jsonstring
          //guarda la data de todo el string, y la va dejando dentro de ItemjsonData
          itemData = JsonMapper.ToObject (jsonString);
     }

     /// <summary>
     /// Callers must wait for this coroutine to finish before reading GetLevelFromPHP. The
     /// levelnamePost field is also used by InsertLevel.
     /// </summary>
     public IEnumerator GetDataValue(string Levelname)
     {
          //Asigna un formulario a guardarse dentro de WWW
          WWWForm form = new WWWForm ();
          //Agrega un nuevo campo
          form.AddField ("levelnamePost", Levelname);
          //Envia el formulario a la URL
          WWW www = new WWW (LoadLevelURL, form);
          yield return www;
          //itemsDataString guarda el texto encontrado en la pagina de hosting
          string itemsDataString = www.text;
          Debug.Log("itemsDataString www "+ itemsDataString);

          //si la peticion fallo, lo recibido no es un nivel
          if (!string.IsNullOrEmpty (www.error))
          {
               Debug.Log("error www " + www.error);
               itemsDataString = string.Empty;
          }

          LevelFromPHP = itemsDataString;
    }

     public string GetLevelFromPHP()
     {
          return LevelFromPHP;
     }


   //2. Funcion para agregar un Level y su data a la base de datos de Mysql por medio de la API
    public void InsertLevel (string Levelname, string Description)
    {
         //Asigna la variable de archivo a guardar en formato Form
         WWWForm form = new WWWForm ();
         //Guarda los valores que pasan por parametros en la variable form
         form.AddField ("levelnamePost",Levelname);
         form.AddField ("descriptionPost", Description);

         //La variable www a dirigirla va a InsertLevelUrl
         WWW www = new WWW (InsertLevelURL,form);
     }

     //1. Leer los datos almacenados con el JSON
     public string GetItem(string levelname,string type)
     {
          // Start runs only up to its yield here, so the loop below reads itemData from an earlier
          // load, which is null if none has finished yet.
          StartCoroutine(Start());

          for(int i = 0; i < itemData[type].Count;i++)
          {
               if(itemData[type][i]["name"].ToString() == levelname)
               {
                    return itemData[type][i]["content"].ToString();
               }
          }
          // Null when no entry under type has that name.
          return null;
     }

}
