// Stand-in for the native conversion engine Framework11 (libFramework11.so), the native side of the
// SWIG binding in Framework11.Net. It keeps each converter's settings, saves and loads them, casts
// them along the settings hierarchy, calls the progress callback and "prints" the source file into
// a small PDF that carries the document information. It renders nothing.
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <map>
#include <sstream>
#include <string>
#include <vector>
#include <sys/stat.h>

#define SWIGEXPORT extern "C" __attribute__((visibility("default")))

// ---- SWIG's callbacks into the managed side -----------------------------------------------------
typedef void (*SWIG_CSharpExceptionCallback_t)(const char *);
typedef void (*SWIG_CSharpExceptionArgumentCallback_t)(const char *, const char *);
typedef char *(*SWIG_CSharpStringHelperCallback)(const char *);

static SWIG_CSharpExceptionCallback_t SWIG_csharp_io_callback = 0;
static SWIG_CSharpExceptionArgumentCallback_t SWIG_csharp_argument_null_callback = 0;
static SWIG_CSharpStringHelperCallback SWIG_csharp_string_callback = 0;

SWIGEXPORT void SWIGRegisterExceptionCallbacks_Framework11(SWIG_CSharpExceptionCallback_t ioCallback) {
  SWIG_csharp_io_callback = ioCallback;
}

SWIGEXPORT void SWIGRegisterExceptionArgumentCallbacks_Framework11(SWIG_CSharpExceptionArgumentCallback_t argumentNullCallback) {
  SWIG_csharp_argument_null_callback = argumentNullCallback;
}

SWIGEXPORT void SWIGRegisterStringCallback_Framework11(SWIG_CSharpStringHelperCallback callback) {
  SWIG_csharp_string_callback = callback;
}

static void SWIG_SetPendingArgumentNull(const char *param) {
  if (SWIG_csharp_argument_null_callback) SWIG_csharp_argument_null_callback("null string", param);
}

static char *SWIG_ReturnString(const std::string &s) {
  return SWIG_csharp_string_callback ? SWIG_csharp_string_callback(s.c_str()) : strdup(s.c_str());
}

// ---- The engine's classes -----------------------------------------------------------------------
enum CPrintProviderType { Default, MsWord, MsExcel, MsPowerPoint, Outlook, Html, Image, Visio, Publisher };
enum TaskStatement { Success, Failure, Cancel };
enum FileExistAction { Overwrite, Fail };

class IConverterSettings {
public:
  virtual ~IConverterSettings() {}
  CPrintProviderType type;
  std::map<std::string, std::string> values;

  std::string Get(const char *name) const {
    std::map<std::string, std::string>::const_iterator it = values.find(name);
    return it == values.end() ? std::string() : it->second;
  }
  int GetInt(const char *name) const { return atoi(Get(name).c_str()); }
  void Set(const char *name, const std::string &value) { values[name] = value; }
  void SetInt(const char *name, long long value) { values[name] = std::to_string(value); }
};
class IOfficeConverterSettings : public IConverterSettings {};
class IMsWordConverterSettings : public IOfficeConverterSettings {};
class IMsExcelConverterSettings : public IOfficeConverterSettings {};
class IMsPowerPointConverterSettings : public IOfficeConverterSettings {};
class IOutlookConverterSettings : public IOfficeConverterSettings {};
class IHtmlConverterSettings : public IOfficeConverterSettings {};
class IPublisherConverterSettings : public IOfficeConverterSettings {};
class IImageConverterSettings : public IConverterSettings {};
class IVisioConverterSettings : public IConverterSettings {};
class IDefaultConverterSettings : public IConverterSettings {};
class SWIG_ConverterSettingsCaster {};

struct ProgressData {
  int currentPosition;
  int lowerBound;
  int upperBound;
};

class IProgressCallback {
public:
  virtual ~IProgressCallback() {}
  virtual bool Do(unsigned int, unsigned int, unsigned int) { return true; }
  virtual bool UpdateUI() { return true; }
};

class SwigDirector_IProgressCallback : public IProgressCallback {
public:
  typedef unsigned int (*SWIG_Callback0_t)(unsigned int, unsigned int, unsigned int);
  typedef unsigned int (*SWIG_Callback1_t)();
  SWIG_Callback0_t swig_callbackDo;
  SWIG_Callback1_t swig_callbackUpdateUI;

  SwigDirector_IProgressCallback() : swig_callbackDo(0), swig_callbackUpdateUI(0) {}
  virtual bool Do(unsigned int current, unsigned int lower, unsigned int upper) {
    return swig_callbackDo ? swig_callbackDo(current, lower, upper) != 0 : IProgressCallback::Do(current, lower, upper);
  }
  virtual bool UpdateUI() {
    return swig_callbackUpdateUI ? swig_callbackUpdateUI() != 0 : IProgressCallback::UpdateUI();
  }
};

class IConverter {
public:
  IConverterSettings *settings;
  IProgressCallback *callback;

  explicit IConverter(CPrintProviderType type) : callback(0) {
    switch (type) {
      case MsWord: settings = new IMsWordConverterSettings(); break;
      case MsExcel: settings = new IMsExcelConverterSettings(); break;
      case MsPowerPoint: settings = new IMsPowerPointConverterSettings(); break;
      case Outlook: settings = new IOutlookConverterSettings(); break;
      case Html: settings = new IHtmlConverterSettings(); break;
      case Image: settings = new IImageConverterSettings(); break;
      case Visio: settings = new IVisioConverterSettings(); break;
      case Publisher: settings = new IPublisherConverterSettings(); break;
      default: settings = new IDefaultConverterSettings(); type = Default; break;
    }
    settings->type = type;
  }
  ~IConverter() { delete settings; }

  bool Progress(unsigned int current, unsigned int upper) {
    if (!callback) return true;
    bool goOn = callback->Do(current, 0, upper);
    callback->UpdateUI();
    return goOn;
  }

  TaskStatement Print();
};

static bool FileExists(const std::string &path) {
  struct stat st;
  return !path.empty() && stat(path.c_str(), &st) == 0 && S_ISREG(st.st_mode);
}

// A PDF literal string: backslash and parentheses are escaped, bytes outside ASCII are dropped.
static std::string PdfString(const std::string &text) {
  std::string out = "(";
  for (size_t i = 0; i < text.size(); ++i) {
    unsigned char c = text[i];
    if (c == '\\' || c == '(' || c == ')') out += '\\';
    if (c >= 32 && c < 127) out += (char)c;
  }
  return out + ")";
}

static const int LinesPerPage = 50;

// Each page of the PDF carries the next fifty printable lines of the source; the progress
// callback is asked before each page, and a false answer cancels the conversion.
TaskStatement IConverter::Print() {
  std::string source = settings->Get("SourceFileName");
  std::string output = settings->Get("FileName");
  if (!FileExists(source) || output.empty()) return Failure;
  if (FileExists(output) && settings->GetInt("FileExistAction") == Fail) return Failure;

  std::ifstream in(source.c_str(), std::ios::binary);
  std::vector<std::string> lines;
  for (std::string line; std::getline(in, line);) lines.push_back(line);
  unsigned int pages = lines.empty() ? 1 : (unsigned int)((lines.size() + LinesPerPage - 1) / LinesPerPage);

  std::vector<std::string> objects;
  std::ostringstream kids;
  for (unsigned int page = 0; page < pages; ++page) {
    if (!Progress(page, pages)) return Cancel;
    std::ostringstream content;
    content << "BT /F1 10 Tf 12 TL 50 800 Td";
    for (size_t i = page * LinesPerPage; i < lines.size() && i < (page + 1) * (size_t)LinesPerPage; ++i)
      content << " " << PdfString(lines[i]) << " '";
    content << " ET";
    std::string stream = content.str();
    kids << (5 + 2 * page) << " 0 R ";
    objects.push_back("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents "
                      + std::to_string(6 + 2 * page) + " 0 R >>");
    objects.push_back("<< /Length " + std::to_string(stream.size()) + " >>\nstream\n" + stream + "\nendstream");
  }
  objects.insert(objects.begin(), "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>");
  objects.insert(objects.begin(), "<< /Title " + PdfString(settings->Get("Title")) + " /Author " + PdfString(settings->Get("Author"))
                 + " /Subject " + PdfString(settings->Get("Subject")) + " /Keywords " + PdfString(settings->Get("Keywords"))
                 + " /Producer (Framework11) >>");
  objects.insert(objects.begin(), "<< /Type /Pages /Kids [ " + kids.str() + "] /Count " + std::to_string(pages) + " >>");
  objects.insert(objects.begin(), "<< /Type /Catalog /Pages 2 0 R >>");

  std::string pdf = "%PDF-1.4\n";
  std::vector<size_t> offsets;
  for (size_t i = 0; i < objects.size(); ++i) {
    offsets.push_back(pdf.size());
    pdf += std::to_string(i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n";
  }
  size_t xref = pdf.size();
  pdf += "xref\n0 " + std::to_string(objects.size() + 1) + "\n0000000000 65535 f \n";
  for (size_t i = 0; i < offsets.size(); ++i) {
    char entry[32];
    snprintf(entry, sizeof entry, "%010zu 00000 n \n", offsets[i]);
    pdf += entry;
  }
  pdf += "trailer\n<< /Size " + std::to_string(objects.size() + 1) + " /Root 1 0 R /Info 3 0 R >>\nstartxref\n"
         + std::to_string(xref) + "\n%%EOF\n";

  std::ofstream out(output.c_str(), std::ios::binary | std::ios::trunc);
  if (!out.write(pdf.data(), pdf.size())) return Failure;
  Progress(pages, pages); // the last step reports the end; nothing is left to cancel
  return Success;
}

// ---- Exported glue, named as SWIG names it ------------------------------------------------------
SWIGEXPORT void *CSharp_CreateConverter(int jarg1) {
  return new IConverter((CPrintProviderType)jarg1);
}

SWIGEXPORT void CSharp_delete_IConverter(void *jarg1) { delete (IConverter *)jarg1; }

SWIGEXPORT void *CSharp_IConverter_Settings(void *jarg1) { return ((IConverter *)jarg1)->settings; }

SWIGEXPORT int CSharp_IConverter_Print(void *jarg1) { return ((IConverter *)jarg1)->Print(); }

SWIGEXPORT int CSharp_IConverter_CreatorSetProgressCallback(void *jarg1, void *jarg2) {
  ((IConverter *)jarg1)->callback = (IProgressCallback *)jarg2;
  return 0;
}

SWIGEXPORT void CSharp_IConverter_PreProcessDocument(void *jarg1, char *jarg2) {
  if (!jarg2) { SWIG_SetPendingArgumentNull("arg0"); return; }
  if (!FileExists(jarg2) && SWIG_csharp_io_callback)
    SWIG_csharp_io_callback((std::string("Cannot open the document ") + jarg2).c_str());
}

SWIGEXPORT int CSharp_IConverterSettings_SettingsType(void *jarg1) { return ((IConverterSettings *)jarg1)->type; }

// Every setting is written as one "Name=Value" line.
SWIGEXPORT int CSharp_IConverterSettings_SaveOptionsToFile(void *jarg1, char *jarg2) {
  if (!jarg2) { SWIG_SetPendingArgumentNull("optionsFile"); return 0; }
  IConverterSettings *settings = (IConverterSettings *)jarg1;
  std::ofstream out(jarg2, std::ios::trunc);
  for (std::map<std::string, std::string>::const_iterator it = settings->values.begin(); it != settings->values.end(); ++it)
    out << it->first << "=" << it->second << "\n";
  return out.good() ? 1 : 0;
}

SWIGEXPORT int CSharp_IConverterSettings_LoadOptionsFromFile(void *jarg1, char *jarg2) {
  if (!jarg2) { SWIG_SetPendingArgumentNull("optionsFile"); return 0; }
  std::ifstream in(jarg2);
  if (!in) return 0;
  IConverterSettings *settings = (IConverterSettings *)jarg1;
  for (std::string line; std::getline(in, line);) {
    size_t equals = line.find('=');
    if (equals != std::string::npos) settings->values[line.substr(0, equals)] = line.substr(equals + 1);
  }
  return 1;
}

#define SWIG_STRING_GET(cls, method, name) \
  SWIGEXPORT char *CSharp_##cls##_Get##method(void *jarg1) { return SWIG_ReturnString(((cls *)jarg1)->Get(#name)); }
#define SWIG_STRING_SET(cls, method, name) \
  SWIGEXPORT void CSharp_##cls##_Set##method(void *jarg1, char *jarg2) { \
    if (!jarg2) { SWIG_SetPendingArgumentNull("arg0"); return; } \
    ((cls *)jarg1)->Set(#name, jarg2); \
  }
#define SWIG_STRING(cls, name) SWIG_STRING_GET(cls, name, name) SWIG_STRING_SET(cls, name, name)
#define SWIG_NUMBER(cls, name, type) \
  SWIGEXPORT type CSharp_##cls##_Get##name(void *jarg1) { return (type)strtoll(((cls *)jarg1)->Get(#name).c_str(), 0, 10); } \
  SWIGEXPORT void CSharp_##cls##_Set##name(void *jarg1, type jarg2) { ((cls *)jarg1)->SetInt(#name, jarg2); }

SWIG_STRING(IConverterSettings, FileName)
SWIG_STRING(IConverterSettings, SourceFileName)
SWIG_STRING(IConverterSettings, PortfolioFileName)
SWIG_STRING(IConverterSettings, Application)
SWIG_STRING(IConverterSettings, Author)
SWIG_STRING(IConverterSettings, Title)
SWIG_STRING(IConverterSettings, Subject)
SWIG_STRING(IConverterSettings, HyperlinkBase)
SWIG_STRING(IConverterSettings, Keywords)
SWIG_STRING(IConverterSettings, UserPassword)
SWIG_STRING(IConverterSettings, OwnerPassword)
SWIG_STRING_GET(IConverterSettings, AttachOriginalFiles, AttachOriginalFiles)
SWIG_STRING_SET(IConverterSettings, AttachOriginalFile, AttachOriginalFiles)
SWIG_NUMBER(IConverterSettings, SourceDocumentType, int)
SWIG_NUMBER(IConverterSettings, AllowEdit, int)
SWIG_NUMBER(IConverterSettings, AllowCopyContent, int)
SWIG_NUMBER(IConverterSettings, AllowPrint, int)
SWIG_NUMBER(IConverterSettings, AllowScreenReaderAccess, int)
SWIG_NUMBER(IConverterSettings, DocumentEncryption, int)
SWIG_NUMBER(IConverterSettings, FileExistAction, int)
SWIG_NUMBER(IConverterSettings, TaggedModeState, int)
SWIG_NUMBER(IConverterSettings, PageSize, int)
SWIG_NUMBER(IConverterSettings, SaveAs, int)
SWIG_NUMBER(IConverterSettings, PdfaNotCompliant, int)
SWIG_NUMBER(IConverterSettings, PdfConversionOptimize, int)
SWIG_NUMBER(IConverterSettings, ColorDownsampleDPI, int)
SWIG_NUMBER(IConverterSettings, ColorEncoder, int)
SWIG_NUMBER(IConverterSettings, ColorDownsampleType, int)
SWIG_NUMBER(IConverterSettings, GrayDownsampleDPI, int)
SWIG_NUMBER(IConverterSettings, GrayEncoder, int)
SWIG_NUMBER(IConverterSettings, GrayDownsampleType, int)
SWIG_NUMBER(IConverterSettings, MonoDownsampleDPI, int)
SWIG_NUMBER(IConverterSettings, MonoDownsampleType, int)
SWIG_NUMBER(IConverterSettings, MonoEncoder, int)
SWIG_NUMBER(IConverterSettings, ActionIfFontEmbedFailed, int)
SWIG_NUMBER(IConverterSettings, FontOptimization, int)
SWIG_NUMBER(IConverterSettings, EmbedBase14FontsState, int)
SWIG_NUMBER(IConverterSettings, PageView, int)
SWIG_NUMBER(IConverterSettings, PageOrientation, int)
SWIG_NUMBER(IConverterSettings, PageZoom, int)
SWIG_NUMBER(IConverterSettings, PageNumber, unsigned int)
SWIG_NUMBER(IConverterSettings, PageCenter, unsigned int)
SWIG_NUMBER(IConverterSettings, CloseProgressAfterConversion, int)
SWIG_NUMBER(IConverterSettings, OpenFileAfterConversion, int)
SWIG_NUMBER(IOfficeConverterSettings, Links, unsigned int)
SWIG_NUMBER(IOfficeConverterSettings, Bookmarks, unsigned int)
SWIG_NUMBER(IOfficeConverterSettings, ExternalCall, unsigned int)
SWIG_STRING(IHtmlConverterSettings, Header)
SWIG_STRING(IHtmlConverterSettings, Footer)
SWIG_NUMBER(IMsExcelConverterSettings, PrintSheets, int)
SWIG_NUMBER(IMsExcelConverterSettings, OptimizePages, int)
SWIG_NUMBER(IMsExcelConverterSettings, ExcelLayout, int)
SWIG_NUMBER(IMsPowerPointConverterSettings, Layout, int)
SWIG_NUMBER(IMsPowerPointConverterSettings, FrameSlides, int)

#define SWIG_SETTINGS_CLASS(cls, base, cast) \
  SWIGEXPORT void CSharp_delete_##cls(void *jarg1) { delete (cls *)jarg1; } \
  SWIGEXPORT void *CSharp_##cls##_SWIGUpcast(void *jarg1) { return (base *)(cls *)jarg1; } \
  SWIGEXPORT void *CSharp_SWIG_ConverterSettingsCaster_##cast(void *jarg1) { return dynamic_cast<cls *>((IConverterSettings *)jarg1); }

SWIGEXPORT void CSharp_delete_IConverterSettings(void *jarg1) { delete (IConverterSettings *)jarg1; }
SWIG_SETTINGS_CLASS(IOfficeConverterSettings, IConverterSettings, CastOffice)
SWIG_SETTINGS_CLASS(IMsWordConverterSettings, IOfficeConverterSettings, CastWord)
SWIG_SETTINGS_CLASS(IMsExcelConverterSettings, IOfficeConverterSettings, CastExcel)
SWIG_SETTINGS_CLASS(IMsPowerPointConverterSettings, IOfficeConverterSettings, CastPowerPoint)
SWIG_SETTINGS_CLASS(IOutlookConverterSettings, IOfficeConverterSettings, CastOutlook)
SWIG_SETTINGS_CLASS(IHtmlConverterSettings, IOfficeConverterSettings, CastHtml)
SWIG_SETTINGS_CLASS(IPublisherConverterSettings, IOfficeConverterSettings, CastPublisher)
SWIG_SETTINGS_CLASS(IImageConverterSettings, IConverterSettings, CastImage)
SWIG_SETTINGS_CLASS(IVisioConverterSettings, IConverterSettings, CastVisio)
SWIG_SETTINGS_CLASS(IDefaultConverterSettings, IConverterSettings, CastDefault)

SWIGEXPORT void *CSharp_new_SWIG_ConverterSettingsCaster() { return new SWIG_ConverterSettingsCaster(); }
SWIGEXPORT void CSharp_delete_SWIG_ConverterSettingsCaster(void *jarg1) { delete (SWIG_ConverterSettingsCaster *)jarg1; }

SWIGEXPORT void *CSharp_new_ProgressData() { return new ProgressData(); }
SWIGEXPORT void CSharp_delete_ProgressData(void *jarg1) { delete (ProgressData *)jarg1; }
#define SWIG_PROGRESS_FIELD(name) \
  SWIGEXPORT int CSharp_ProgressData_##name##_get(void *jarg1) { return ((ProgressData *)jarg1)->name; } \
  SWIGEXPORT void CSharp_ProgressData_##name##_set(void *jarg1, int jarg2) { ((ProgressData *)jarg1)->name = jarg2; }
SWIG_PROGRESS_FIELD(currentPosition)
SWIG_PROGRESS_FIELD(lowerBound)
SWIG_PROGRESS_FIELD(upperBound)

SWIGEXPORT void *CSharp_new_IProgressCallback() { return new SwigDirector_IProgressCallback(); }
SWIGEXPORT void CSharp_delete_IProgressCallback(void *jarg1) { delete (IProgressCallback *)jarg1; }
SWIGEXPORT unsigned int CSharp_IProgressCallback_Do(void *jarg1, unsigned int jarg2, unsigned int jarg3, unsigned int jarg4) {
  return ((IProgressCallback *)jarg1)->Do(jarg2, jarg3, jarg4);
}
SWIGEXPORT unsigned int CSharp_IProgressCallback_DoSwigExplicitIProgressCallback(void *jarg1, unsigned int jarg2, unsigned int jarg3, unsigned int jarg4) {
  return ((IProgressCallback *)jarg1)->IProgressCallback::Do(jarg2, jarg3, jarg4);
}
SWIGEXPORT unsigned int CSharp_IProgressCallback_UpdateUI(void *jarg1) { return ((IProgressCallback *)jarg1)->UpdateUI(); }
SWIGEXPORT unsigned int CSharp_IProgressCallback_UpdateUISwigExplicitIProgressCallback(void *jarg1) {
  return ((IProgressCallback *)jarg1)->IProgressCallback::UpdateUI();
}
SWIGEXPORT void CSharp_IProgressCallback_director_connect(void *objarg, SwigDirector_IProgressCallback::SWIG_Callback0_t callback0,
                                                          SwigDirector_IProgressCallback::SWIG_Callback1_t callback1) {
  SwigDirector_IProgressCallback *director = dynamic_cast<SwigDirector_IProgressCallback *>((IProgressCallback *)objarg);
  if (director) {
    director->swig_callbackDo = callback0;
    director->swig_callbackUpdateUI = callback1;
  }
}
