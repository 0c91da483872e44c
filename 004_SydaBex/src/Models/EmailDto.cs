/*
 * Binds two uploaded files from a multipart form: field "p7m" goes to PdfFile and field "xml" goes
 * to XmlFile.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace SydaBex.Models {
  public class EmailDto {
    [FromForm(Name = "p7m")]
    public IFormFile PdfFile { get; set; }
    [FromForm(Name = "xml")]
    public IFormFile XmlFile { get; set; }
  }
}
